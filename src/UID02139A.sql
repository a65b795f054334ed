-- The bank master table and the rows of page UID02139A.
CREATE TABLE LCBANKM (LCBK_CODE TEXT PRIMARY KEY, LCBK_NAME01 TEXT, ZADD_DATE TEXT, ZADD_USER TEXT, ZCHG_DATE TEXT, ZCHG_USER TEXT,
	ZSECURITY_CODE1 TEXT, ZSECURITY_CODE2 TEXT, ZSECURITY_CODE3 TEXT, ZSECURITY_CODE4 TEXT, ZSECURITY_CODE5 TEXT, ZSECURITY_CODE6 TEXT,
	ZSECURITY_RIGHT INTEGER NOT NULL DEFAULT 0);
INSERT INTO ZZCOLUMN VALUES ('LCBANKM', 'LCBK_CODE', 1), ('LCBANKM', 'LCBK_NAME01', 0);
INSERT INTO ZZUSQL VALUES ('QID02139A', 1, 'LCBK_CODE', 'LCBANKM', 'LCBK_CODE'), ('QID02139A', 2, 'LCBK_NAME01', 'LCBANKM', 'LCBK_NAME01');
INSERT INTO ZZCAPTION VALUES ('UID02139A', 'lbl_ZZLOOKUP_ANY_COLUMN', 'Any column'), ('UID02139A', 'lbl_LCBK_CODE', 'Bank code'),
	('UID02139A', 'lbl_LCBK_NAME01', 'Bank name'), ('UID02139A', 'lbl_USECURITY_CODE1', 'Security code 1'),
	('UID02139A', 'lbl_USECURITY_CODE2', 'Security code 2'), ('UID02139A', 'lbl_USECURITY_CODE3', 'Security code 3'),
	('UID02139A', 'lbl_USECURITY_CODE4', 'Security code 4'), ('UID02139A', 'lbl_USECURITY_CODE5', 'Security code 5'),
	('UID02139A', 'lbl_USECURITY_CODE6', 'Security code 6'), ('UID02139A', 'lbl_USECURITY_RIGHT', 'Security right'),
	('UID02139A', 'lbl_USTAGE_CODE', 'Stage'), ('UID02139A', 'lbl_UZADD_DATE', 'Added on'), ('UID02139A', 'lbl_UZADD_USER', 'Added by'),
	('UID02139A', 'lbl_UZCHG_DATE', 'Changed on'), ('UID02139A', 'lbl_UZCHG_USER', 'Changed by'), ('UID02139A', 'lbl_UXDIR_CODE', 'Directory'),
	('UID02139A', 'lbl_XUID_CODE', 'Screen'), ('UID02139A', 'DataMiss', 'is required'), ('UID02139A', 'DataExist', 'exists already'),
	('UID02139A', 'DataNotFd', 'was not found'), ('UID02139A', 'DataEOF', 'last record'), ('UID02139A', 'DataBOF', 'first record'),
	('UID02139A', 'DataBlank', 'no records'), ('UID02139A', 'NotAccessRight', 'no access right'), ('UID02139A', 'NotAddnewRight', 'no right to add'),
	('UID02139A', 'NotUpdateRight', 'no right to update'), ('UID02139A', 'NotDeleteRight', 'no right to delete');
INSERT INTO ZZBTNS VALUES ('BASIC', 'TOOL', 1, 'Add', 'DEFAULT', 'ADDNEW', '', 'VIEW'), ('BASIC', 'TOOL', 2, 'Edit', 'RETRIEVE', 'UPDATE', 'Verified', 'VIEW'),
	('BASIC', 'TOOL', 3, 'Delete', 'DELETE', 'VIEW', 'Verified', 'VIEW'), ('BASIC', 'TOOL', 4, 'Save', 'ADDNEW', 'VIEW', '', 'ADDNEW'),
	('BASIC', 'TOOL', 5, 'Save', 'UPDATE', 'VIEW', '', 'UPDATE'), ('BASIC', 'TOOL', 6, 'Cancel', 'RETRIEVE,CANCEL', 'VIEW', '', 'ADDNEW,UPDATE'),
	('BASIC', 'TOOL', 7, 'First', 'RETRIEVE,FIRST', '', '', 'VIEW'), ('BASIC', 'TOOL', 8, 'Previous', 'RETRIEVE,PREV', '', '', 'VIEW'),
	('BASIC', 'TOOL', 9, 'Next', 'RETRIEVE,NEXT', '', '', 'VIEW'), ('BASIC', 'TOOL', 10, 'Last', 'RETRIEVE,LAST', '', '', 'VIEW');
INSERT INTO ZZSETTING VALUES ('', 'ZZLOOKUP_ANY_COLUMN', 'YES'), ('', 'ZZOrderByAsc', 'YES');
INSERT INTO ZZLOGON VALUES ('FULL01', 'ADMIN', 'EN', 'HQ', 'FIN', '', '', '', '', 99), ('VIEW01', 'VIEWER', 'EN', 'BR', '', '', '', '', '', 50);
INSERT INTO ZZRIGHT VALUES ('UID02139A', 'ADMIN', 'ACCESS'), ('UID02139A', 'ADMIN', 'ADDNEW'), ('UID02139A', 'ADMIN', 'UPDATE'),
	('UID02139A', 'ADMIN', 'DELETE'), ('UID02139A', 'ADMIN', 'SECURITY_CODE'), ('UID02139A', 'VIEWER', 'ACCESS');
INSERT INTO LCBANKM (LCBK_CODE, LCBK_NAME01, ZADD_DATE, ZADD_USER, ZSECURITY_CODE1, ZSECURITY_RIGHT) VALUES
	('B001', 'First National Bank', '2026-01-05 09:00:00', 'ADMIN', 'HQ', 10), ('B002', 'Harbour Savings Bank', '2026-01-05 09:05:00', 'ADMIN', 'HQ', 10),
	('B003', 'Mountain Trust Bank', '2026-01-05 09:10:00', 'ADMIN', 'HQ', 10);
