-- Stand-in for the framework's sign-in: live block DEMO signs in as user DEMO, who has every right on
-- UID02161A; and a few parts and units to enter lines with.
INSERT INTO ZZLIVEBLOCK VALUES ('DEMO', 'DEMO', 'EN');
INSERT INTO ZZDOCSRIGHT VALUES ('UID02161A', 'DEMO', 'ACCESS'), ('UID02161A', 'DEMO', 'ADDNEW'), ('UID02161A', 'DEMO', 'UPDATE'),
  ('UID02161A', 'DEMO', 'DELETE'), ('UID02161A', 'DEMO', 'SECURITY_CODE');
INSERT INTO UOMTBLM (UOM_CODE) VALUES ('PCS'), ('SET'), ('KG');
INSERT INTO PARTBLM (ITEM_NO, ITEM_NAME01, ITEM_NAME02, UOM_CODE) VALUES ('BIKE-100', 'City bike', '28 inch, 7 speed', 'SET'),
  ('FRAME-28', 'Frame', 'Aluminium 28 inch', 'PCS'), ('WHEEL-28', 'Wheel', '28 inch', 'PCS'), ('BOLT-M6', 'Bolt', 'M6 x 20', 'PCS'),
  ('PAINT-RED', 'Paint', 'Red', 'KG');
