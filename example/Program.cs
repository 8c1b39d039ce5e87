// The host's part: serves the screen UID02161A on 127.0.0.1 with HttpListener, and makes its database
// from the three SQL files when the file is missing.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using Mono.Data.Sqlite;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;

namespace Ixlelin.Host
{
	public class Program
	{
		public static void Main(String[] args)
		{
			String cPort = args.Length > 0 ? args[0] : "8080";
			CreateDatabase(ZZGeneral.DbName());
			HttpListener objListener = new HttpListener();
			objListener.Prefixes.Add("http://127.0.0.1:" + cPort + "/");
			objListener.Start();
			Console.WriteLine("Serving http://127.0.0.1:" + cPort + "/UID02161A.aspx?ZZLiveBlock=DEMO");
			while (true) {
				HttpListenerContext objContext = objListener.GetContext();
				String cPage;
				if (!objContext.Request.Url.AbsolutePath.EndsWith("/UID02161A.aspx")) {
					objContext.Response.StatusCode = 404;
					cPage = "Not found";
				}
				else {
					try {
						cPage = Serve(objContext.Request.Url, new StreamReader(objContext.Request.InputStream).ReadToEnd());
						objContext.Response.ContentType = "text/html; charset=utf-8";
					}
					catch (Exception objEx) {
						objContext.Response.StatusCode = 500;
						cPage = objEx.ToString();
					}
				}
				Byte[] objBytes = Encoding.UTF8.GetBytes(cPage);
				objContext.Response.OutputStream.Write(objBytes, 0, objBytes.Length);
				objContext.Response.Close();
			}
		}

		/// <summary>
		/// One request: a System.Web HttpContext built from the URL with the posted form added to its query
		/// string, set as HttpContext.Current, then the screen's OnInit, Process and Render.
		/// </summary>
		public static String Serve(Uri objUrl, String cForm)
		{
			String cQuery = objUrl.Query.TrimStart('?') + (cForm == "" ? "" : "&" + cForm);
			StringWriter objWriter = new StringWriter();
			HttpContext objHttpContext = new HttpContext(new HttpRequest("", objUrl.GetLeftPart(UriPartial.Path), cQuery), new HttpResponse(objWriter));
			HttpContext.Current = objHttpContext;
			UID02161AUI objPage = new UID02161AUI();
			objPage.OnInit(objHttpContext);
			objPage.Process();
			objPage.Render(new HtmlTextWriter(objWriter));
			return objWriter.ToString();
		}

		public static void CreateDatabase(String cDbName)
		{
			if (File.Exists(cDbName)) return;
			using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + cDbName)) {
				objConnection.Open();
				foreach (String cFile in new String[] { "Ixlelin.sql", "UID02161A.sql", "demo.sql" }) {
					SqliteCommand objCommand = objConnection.CreateCommand();
					objCommand.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, cFile));
					objCommand.ExecuteNonQuery();
				}
			}
		}
	}
}
