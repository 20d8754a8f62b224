-- FForm (004): certificate and form issuing program.
-- Tables it reads and writes, the SQL Anywhere functions its PostgreSQL SQL still calls, and the
-- shipped configuration rows (form categories, types and a few form templates).

-- SQL Anywhere functions used by the given SQL in PostgreSQL mode ------------------------------
CREATE OR REPLACE FUNCTION dba.getdate() RETURNS timestamp LANGUAGE sql STABLE AS $$ SELECT localtimestamp(0) $$;
-- LEFT(CreateDateTime,4): the year of a timestamp as text.
CREATE OR REPLACE FUNCTION dba.left(t timestamp, n integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT left(to_char(t, 'YYYY-MM-DD HH24:MI:SS'), n) $$;
-- SYSTABLE(table_name): the tables of the clinic schema, named in upper case as the code joins them.
CREATE OR REPLACE VIEW dba.systable AS
  SELECT upper(table_name)::varchar AS table_name FROM information_schema.tables WHERE table_schema = 'dba';

-- Users, groups, access ---------------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS USERINFO (USERID varchar(20));
ALTER TABLE USERINFO ADD COLUMN IF NOT EXISTS USERID varchar(20);
ALTER TABLE USERINFO ADD COLUMN IF NOT EXISTS PASSWORD varchar(100);
ALTER TABLE USERINFO ADD COLUMN IF NOT EXISTS UNAME varchar(40);
ALTER TABLE USERINFO ADD COLUMN IF NOT EXISTS YOYANGNUM varchar(20);
ALTER TABLE USERINFO ADD COLUMN IF NOT EXISTS DOCTOR smallint DEFAULT 0;
ALTER TABLE USERINFO ADD COLUMN IF NOT EXISTS ACCESSDENY smallint DEFAULT 0;
ALTER TABLE USERINFO ADD COLUMN IF NOT EXISTS PWDINVALID boolean DEFAULT false;
ALTER TABLE USERINFO ADD COLUMN IF NOT EXISTS PWDSETDATE varchar(10);
ALTER TABLE USERINFO ADD COLUMN IF NOT EXISTS LICENSE varchar(20);
ALTER TABLE USERINFO ADD COLUMN IF NOT EXISTS SPLICENSE varchar(20);
ALTER TABLE USERINFO ADD COLUMN IF NOT EXISTS SPSUBJECT varchar(10);
ALTER TABLE USERINFO ADD COLUMN IF NOT EXISTS STAMPIMG bytea DEFAULT ''::bytea;

CREATE TABLE IF NOT EXISTS GROUPUSER (USERID varchar(20));
ALTER TABLE GROUPUSER ADD COLUMN IF NOT EXISTS USERID varchar(20);
ALTER TABLE GROUPUSER ADD COLUMN IF NOT EXISTS GROUPID integer;
CREATE TABLE IF NOT EXISTS GROUPITEM (GROUPID integer);
ALTER TABLE GROUPITEM ADD COLUMN IF NOT EXISTS GROUPID integer;
ALTER TABLE GROUPITEM ADD COLUMN IF NOT EXISTS GROUPNAME varchar(40);
ALTER TABLE GROUPITEM ADD COLUMN IF NOT EXISTS ISUSE smallint DEFAULT 1;
CREATE TABLE IF NOT EXISTS ACCESSLEVEL (USERID varchar(20));
ALTER TABLE ACCESSLEVEL ADD COLUMN IF NOT EXISTS USERID varchar(20);
ALTER TABLE ACCESSLEVEL ADD COLUMN IF NOT EXISTS DOCUMENTS integer DEFAULT 0;
ALTER TABLE ACCESSLEVEL ADD COLUMN IF NOT EXISTS PINFOADMIN varchar(1);

-- Hospital -------------------------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS HOSINFO (YOYANGNUM varchar(20));
ALTER TABLE HOSINFO ADD COLUMN IF NOT EXISTS YOYANGNUM varchar(20);
ALTER TABLE HOSINFO ADD COLUMN IF NOT EXISTS HNAME varchar(100);
ALTER TABLE HOSINFO ADD COLUMN IF NOT EXISTS ADDRESS varchar(200);
ALTER TABLE HOSINFO ADD COLUMN IF NOT EXISTS SUJNUM varchar(20);
ALTER TABLE HOSINFO ADD COLUMN IF NOT EXISTS POSTNUM varchar(10);
ALTER TABLE HOSINFO ADD COLUMN IF NOT EXISTS TELNO varchar(20);
ALTER TABLE HOSINFO ADD COLUMN IF NOT EXISTS DPNAME varchar(40);
ALTER TABLE HOSINFO ADD COLUMN IF NOT EXISTS FAXNO varchar(20);
ALTER TABLE HOSINFO ADD COLUMN IF NOT EXISTS SJNUM varchar(20);
ALTER TABLE HOSINFO ADD COLUMN IF NOT EXISTS HOSSTAMPIMG bytea DEFAULT ''::bytea;

-- Patients and visits ----------------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS PATIENT (CNO varchar(20));
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS CNO varchar(20);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS PATIENT varchar(50);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS GENDER varchar(1);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS BIRTHDAY date;
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS PREGI varchar(100);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS PREGI_SEARCH varchar(200);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS POSTNUM varchar(10);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS ADDRESS varchar(200);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS TEL varchar(20);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS SMEMO varchar(200);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS LASTVISIT date;
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS UCODE varchar(20);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS UNAME varchar(40);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS UDEPT integer;
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS CARDNUM varchar(30);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS FATHER varchar(50);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS CRELATION varchar(10);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS FREGI varchar(100);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS EMAIL varchar(100);
ALTER TABLE PATIENT ADD COLUMN IF NOT EXISTS INTCNO integer;
CREATE TABLE IF NOT EXISTS PATIENT1 (CNO varchar(20));
ALTER TABLE PATIENT1 ADD COLUMN IF NOT EXISTS CNO varchar(20);
ALTER TABLE PATIENT1 ADD COLUMN IF NOT EXISTS TEL2 varchar(20);

CREATE TABLE IF NOT EXISTS ADM (ADMNO integer);
ALTER TABLE ADM ADD COLUMN IF NOT EXISTS ADMNO integer;
ALTER TABLE ADM ADD COLUMN IF NOT EXISTS CNO varchar(20);
ALTER TABLE ADM ADD COLUMN IF NOT EXISTS DOCTORUID varchar(20);
ALTER TABLE ADM ADD COLUMN IF NOT EXISTS IWDATE timestamp;
ALTER TABLE ADM ADD COLUMN IF NOT EXISTS WARD varchar(20);
ALTER TABLE ADM ADD COLUMN IF NOT EXISTS ROOMNO varchar(20);
ALTER TABLE ADM ADD COLUMN IF NOT EXISTS BEDNO varchar(20);
ALTER TABLE ADM ADD COLUMN IF NOT EXISTS STATE varchar(1) DEFAULT '0';
ALTER TABLE ADM ADD COLUMN IF NOT EXISTS NEXTJS integer DEFAULT 0;
ALTER TABLE ADM ADD COLUMN IF NOT EXISTS AGE varchar(10);

-- Medical libraries ------------------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS DISEALIB (DISCODE varchar(20));
ALTER TABLE DISEALIB ADD COLUMN IF NOT EXISTS DISCODE varchar(20);
ALTER TABLE DISEALIB ADD COLUMN IF NOT EXISTS ONO integer;
ALTER TABLE DISEALIB ADD COLUMN IF NOT EXISTS KNAME varchar(200);
ALTER TABLE DISEALIB ADD COLUMN IF NOT EXISTS ENAME varchar(200);
ALTER TABLE DISEALIB ADD COLUMN IF NOT EXISTS USERID varchar(20);
CREATE TABLE IF NOT EXISTS DISEACODE (DISCODE varchar(20));
ALTER TABLE DISEACODE ADD COLUMN IF NOT EXISTS DISCODE varchar(20);
ALTER TABLE DISEACODE ADD COLUMN IF NOT EXISTS UCODE varchar(20);
ALTER TABLE DISEACODE ADD COLUMN IF NOT EXISTS KNAME varchar(200);
ALTER TABLE DISEACODE ADD COLUMN IF NOT EXISTS ENAME varchar(200);
ALTER TABLE DISEACODE ADD COLUMN IF NOT EXISTS USERID varchar(20);
CREATE TABLE IF NOT EXISTS SYMPTOMCODE (UCODE varchar(20));
ALTER TABLE SYMPTOMCODE ADD COLUMN IF NOT EXISTS UCODE varchar(20);
ALTER TABLE SYMPTOMCODE ADD COLUMN IF NOT EXISTS SYMPTOM varchar(400);
ALTER TABLE SYMPTOMCODE ADD COLUMN IF NOT EXISTS USERID varchar(20);
CREATE TABLE IF NOT EXISTS HOLIDAY (YEAR integer);
ALTER TABLE HOLIDAY ADD COLUMN IF NOT EXISTS YEAR integer;
ALTER TABLE HOLIDAY ADD COLUMN IF NOT EXISTS HDATE date;
ALTER TABLE HOLIDAY ADD COLUMN IF NOT EXISTS NAME varchar(40);

-- The program's own form tables --------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS UBE_DocumentCategoryCodes (CategoryID integer PRIMARY KEY, Name varchar(100), Description varchar(200));
CREATE TABLE IF NOT EXISTS UBE_DocumentTypeCodes (DocumentTypeID integer, CategoryID integer, Name varchar(100), Description varchar(200));
CREATE TABLE IF NOT EXISTS UBE_Documents (
  DocumentID serial PRIMARY KEY, CategoryID integer, DocumentTypeID integer, DocumentLibID varchar(40), UUID varchar(40),
  Title varchar(200), IsModify integer DEFAULT 0, IsDelete integer DEFAULT 0, CreateUserID varchar(20), LastEditUserID varchar(20),
  CreatedDatetime timestamp, LastEditDateTime timestamp, DocumentLibInfoOLD integer DEFAULT 0, DocumentRegisterType integer DEFAULT 0,
  UserDocumentLibInfoOld varchar(100), MainDocumentID integer DEFAULT 0, DrugCount integer DEFAULT 0,
  DocumentBinary bytea, ThumbnailBinary bytea);
CREATE TABLE IF NOT EXISTS UBE_Keywords (KeywordID serial PRIMARY KEY, Keyword varchar(100));
CREATE TABLE IF NOT EXISTS UBE_DocumentsKeywords (DocumentID integer, KeywordID integer);
CREATE TABLE IF NOT EXISTS UBE_IssuedDocuments (
  IssuedDocumentsID serial PRIMARY KEY, DocumentID integer, IssuedDocumentNo varchar(40), UserID varchar(20), Title varchar(200),
  DocumentSavedPath varchar(400), CreateDateTime timestamp, LastEditDateTime timestamp, ServiceOwner varchar(20), DataFormat varchar(20));
CREATE TABLE IF NOT EXISTS UBE_IssuedDocumentCustomer (
  IssuedDocumentsID integer, DocumentID integer, IssuedDocumentNo varchar(40), CustomerID varchar(20), CustomerNumber varchar(20),
  CustomerName varchar(50));
-- Legacy (DIDOS) form templates; their documents are rows of JDS<FILENAME> tables.
CREATE TABLE IF NOT EXISTS TEMPLATE (NAME varchar(100), FILENAME varchar(40), DID text);

-- Per-year visit tables (JSO/JSI<yyyy> and their disease, treatment, waiting and insurance tables).
CREATE OR REPLACE FUNCTION dba.fform_year_tables(y integer) RETURNS void LANGUAGE plpgsql AS $$
DECLARE io text;
BEGIN
  EXECUTE format('CREATE TABLE IF NOT EXISTS JSO%s (WNO integer)', y);
  EXECUTE format('ALTER TABLE JSO%s ADD COLUMN IF NOT EXISTS WNO integer, ADD COLUMN IF NOT EXISTS CNO varchar(20), ADD COLUMN IF NOT EXISTS JSDATE date, '
    'ADD COLUMN IF NOT EXISTS JINTIME time, ADD COLUMN IF NOT EXISTS CHOJAE varchar(2), ADD COLUMN IF NOT EXISTS JUYAKONG varchar(2), '
    'ADD COLUMN IF NOT EXISTS MRESULT varchar(20), ADD COLUMN IF NOT EXISTS DOCTORUID varchar(20), ADD COLUMN IF NOT EXISTS PHENOM text, '
    'ADD COLUMN IF NOT EXISTS JINRYOSIL varchar(20), ADD COLUMN IF NOT EXISTS SHUT text', y);
  EXECUTE format('CREATE TABLE IF NOT EXISTS JSI%s (WNO integer)', y);
  EXECUTE format('ALTER TABLE JSI%s ADD COLUMN IF NOT EXISTS WNO integer, ADD COLUMN IF NOT EXISTS CNO varchar(20), ADD COLUMN IF NOT EXISTS JSDATE date, '
    'ADD COLUMN IF NOT EXISTS DOCTORUID varchar(20), ADD COLUMN IF NOT EXISTS ADMNO integer, ADD COLUMN IF NOT EXISTS PHENOM text, '
    'ADD COLUMN IF NOT EXISTS IWDATE timestamp, ADD COLUMN IF NOT EXISTS TWDATE timestamp, ADD COLUMN IF NOT EXISTS WARD varchar(20), '
    'ADD COLUMN IF NOT EXISTS ROOMNO varchar(20), ADD COLUMN IF NOT EXISTS BEDNO varchar(20), ADD COLUMN IF NOT EXISTS IBWONSIL varchar(20), '
    'ADD COLUMN IF NOT EXISTS TWTRDAY varchar(10), ADD COLUMN IF NOT EXISTS JUYAKONG varchar(2), ADD COLUMN IF NOT EXISTS SHUT text', y);
  EXECUTE format('CREATE TABLE IF NOT EXISTS ROUTEO%s (CNO varchar(20))', y);
  EXECUTE format('ALTER TABLE ROUTEO%s ADD COLUMN IF NOT EXISTS CNO varchar(20), ADD COLUMN IF NOT EXISTS PATIENT varchar(50), '
    'ADD COLUMN IF NOT EXISTS PREGI varchar(100), ADD COLUMN IF NOT EXISTS AGE varchar(10), ADD COLUMN IF NOT EXISTS GENDER varchar(1), '
    'ADD COLUMN IF NOT EXISTS JSDATE date, ADD COLUMN IF NOT EXISTS JSTIME time, ADD COLUMN IF NOT EXISTS DESTSTAT integer, '
    'ADD COLUMN IF NOT EXISTS DESTID varchar(20), ADD COLUMN IF NOT EXISTS WAITSECT varchar(20), ADD COLUMN IF NOT EXISTS UDEPT integer, '
    'ADD COLUMN IF NOT EXISTS PROGID varchar(2)', y);
  EXECUTE format('CREATE TABLE IF NOT EXISTS BOHOQUAL%s (CNO varchar(20))', y);
  EXECUTE format('ALTER TABLE BOHOQUAL%s ADD COLUMN IF NOT EXISTS CNO varchar(20), ADD COLUMN IF NOT EXISTS WNO integer, '
    'ADD COLUMN IF NOT EXISTS CHOICEHOSNUM1 varchar(20), ADD COLUMN IF NOT EXISTS CHOICEHOSNUM2 varchar(20), ADD COLUMN IF NOT EXISTS CHOICEHOSNUM3 varchar(20), '
    'ADD COLUMN IF NOT EXISTS CHOICEHOSNUM4 varchar(20), ADD COLUMN IF NOT EXISTS CHOICEHOSNAME1 varchar(100), ADD COLUMN IF NOT EXISTS CHOICEHOSNAME2 varchar(100), '
    'ADD COLUMN IF NOT EXISTS CHOICEHOSNAME3 varchar(100), ADD COLUMN IF NOT EXISTS CHOICEHOSNAME4 varchar(100)', y);
  FOREACH io IN ARRAY ARRAY['O', 'I'] LOOP
    EXECUTE format('CREATE TABLE IF NOT EXISTS DIS%s%s (WNO integer)', io, y);
    EXECUTE format('ALTER TABLE DIS%s%s ADD COLUMN IF NOT EXISTS WNO integer, ADD COLUMN IF NOT EXISTS ONO integer, ADD COLUMN IF NOT EXISTS SCODE varchar(20), '
      'ADD COLUMN IF NOT EXISTS KNAME varchar(200), ADD COLUMN IF NOT EXISTS ENAME varchar(200)', io, y);
    -- The chart lookup (UBPatientRecordModel.LoadTreatment) joins TR, TRETC, SUTAKCODE and TRVIEWIDX and
    -- names most columns without their table, so each of those stands in one of them (TRCNT in SUTAKCODE,
    -- as QuaVaLia reads it; FACECODE in TR).
    EXECUTE format('CREATE TABLE IF NOT EXISTS TR%s%s (WNO integer)', io, y);
    EXECUTE format('ALTER TABLE TR%s%s ADD COLUMN IF NOT EXISTS WNO integer, ADD COLUMN IF NOT EXISTS ONO integer, ADD COLUMN IF NOT EXISTS TRCODE varchar(20), '
      'ADD COLUMN IF NOT EXISTS CGCODE varchar(20), ADD COLUMN IF NOT EXISTS CGSUGA varchar(20), ADD COLUMN IF NOT EXISTS KNAME varchar(200), '
      'ADD COLUMN IF NOT EXISTS ENAME varchar(200), ADD COLUMN IF NOT EXISTS TRDAY integer, ADD COLUMN IF NOT EXISTS TRDOSE double precision, '
      'ADD COLUMN IF NOT EXISTS TRMETHOD varchar(20), ADD COLUMN IF NOT EXISTS ITEM varchar(10), ADD COLUMN IF NOT EXISTS USERID varchar(20), '
      'ADD COLUMN IF NOT EXISTS SRES1 varchar(100), ADD COLUMN IF NOT EXISTS SRES2 varchar(100), ADD COLUMN IF NOT EXISTS MRES varchar(100), '
      'ADD COLUMN IF NOT EXISTS FACECODE varchar(20)', io, y);
    EXECUTE format('CREATE TABLE IF NOT EXISTS TRETC%s%s (WNO integer)', io, y);
    EXECUTE format('ALTER TABLE TRETC%s%s ADD COLUMN IF NOT EXISTS WNO integer, ADD COLUMN IF NOT EXISTS ONO integer, ADD COLUMN IF NOT EXISTS SRES1 varchar(100), '
      'ADD COLUMN IF NOT EXISTS SRES2 varchar(100), ADD COLUMN IF NOT EXISTS MRES varchar(100), ADD COLUMN IF NOT EXISTS CRES varchar(100), '
      'ADD COLUMN IF NOT EXISTS ISUBLAB integer DEFAULT 0, ADD COLUMN IF NOT EXISTS SAMPLE varchar(40), '
      'ADD COLUMN IF NOT EXISTS JTRCM varchar(100), ADD COLUMN IF NOT EXISTS DUPTRCM varchar(100), ADD COLUMN IF NOT EXISTS PTTRCM varchar(100), '
      'ADD COLUMN IF NOT EXISTS SDTRCM varchar(100), ADD COLUMN IF NOT EXISTS GJTRCM varchar(100), ADD COLUMN IF NOT EXISTS PRNTRCM varchar(100), '
      'ADD COLUMN IF NOT EXISTS TRPASSMEMO varchar(200)', io, y);
    FOR n IN 1..15 LOOP
      EXECUTE format('ALTER TABLE TRETC%s%s ADD COLUMN IF NOT EXISTS TMPVARCHAR%s varchar(100)', io, y, n);
    END LOOP;
    EXECUTE format('CREATE TABLE IF NOT EXISTS SUTAKCODE%s%s (WNO integer)', io, y);
    EXECUTE format('ALTER TABLE SUTAKCODE%s%s ADD COLUMN IF NOT EXISTS WNO integer, ADD COLUMN IF NOT EXISTS ONO integer, ADD COLUMN IF NOT EXISTS SUTAK varchar(20), '
      'ADD COLUMN IF NOT EXISTS TRCNT integer DEFAULT 0', io, y);
    EXECUTE format('CREATE TABLE IF NOT EXISTS TRVIEWIDX%s%s (WNO integer)', io, y);
    EXECUTE format('ALTER TABLE TRVIEWIDX%s%s ADD COLUMN IF NOT EXISTS WNO integer, ADD COLUMN IF NOT EXISTS ONO integer, ADD COLUMN IF NOT EXISTS VIEWIDX integer', io, y);
  END LOOP;
END $$;
-- The code looks up to ten years back.
SELECT dba.fform_year_tables(y) FROM generate_series(extract(year FROM now())::integer - 10, extract(year FROM now())::integer + 1) AS y;

-- Shipped configuration: form categories, types and templates -------------------------------------
-- The same codes as the central form library, so downloaded forms land in their category.
INSERT INTO UBE_DocumentCategoryCodes (CategoryID, Name, Description) VALUES
  (1, '진단서류', '진단서·소견서'), (2, '확인서류', '각종 확인서')
  ON CONFLICT (CategoryID) DO NOTHING;
INSERT INTO UBE_DocumentTypeCodes (DocumentTypeID, CategoryID, Name, Description)
  SELECT * FROM (VALUES (1, 1, '진단서', ''), (2, 1, '소견서', ''), (3, 2, '진료확인서', ''), (4, 2, '입퇴원확인서', '')) v
  WHERE NOT EXISTS (SELECT 1 FROM UBE_DocumentTypeCodes);

-- Three form templates (the stand-in editor's XML format), their keywords and order.
INSERT INTO UBE_Documents (DocumentID, CategoryID, DocumentTypeID, DocumentLibID, Title, IsModify, IsDelete, CreateUserID, LastEditUserID, CreatedDatetime, LastEditDateTime, DocumentLibInfoOLD, DocumentRegisterType, DocumentBinary)
  VALUES (1, 1, 1, '1001', '일반진단서', 0, 0, 'admin', 'admin', '2024-01-10', '2024-01-10', 1, 0, convert_to($ubdoc$<?xml version="1.0" encoding="utf-8"?>
<ubdoc version="1" width="794" height="1123">
  <page>
    <text x="40" y="40" w="180" h="20" size="9">연번호</text>
    <field id="601001" x="100" y="40" w="160" h="20" size="9"/>
    <text x="0" y="70" w="794" h="44" size="22" bold="1" align="center">진 단 서</text>
    <line x1="40" y1="120" x2="754" y2="120"/>
    <text x="40" y="130" w="100" h="24">성    명</text>
    <field id="201001" x="140" y="130" w="180" h="24"/>
    <text x="340" y="130" w="110" h="24">주민등록번호</text>
    <field id="201002" x="450" y="130" w="300" h="24"/>
    <text x="40" y="160" w="100" h="24">성    별</text>
    <field id="201005" x="140" y="160" w="180" h="24"/>
    <text x="340" y="160" w="110" h="24">등록번호</text>
    <field id="201010" x="450" y="160" w="300" h="24"/>
    <text x="40" y="190" w="100" h="24">주    소</text>
    <field id="201007" x="140" y="190" w="610" h="24"/>
    <text x="40" y="230" w="100" h="24">병    명</text>
    <field id="402003" x="140" y="230" w="470" h="120" option="1"/>
    <text x="620" y="230" w="130" h="24">상병코드</text>
    <field id="402004" x="620" y="256" w="130" h="94" option="1"/>
    <text x="40" y="360" w="100" h="24">발 병 일</text>
    <field id="401001" x="140" y="360" w="200" h="24" format="yyyy-MM-dd"/>
    <text x="360" y="360" w="100" h="24">진 단 일</text>
    <field id="601004" x="460" y="360" w="200" h="24" format="yyyy-MM-dd"/>
    <text x="40" y="400" w="300" h="24">소견 및 향후 치료의견</text>
    <field id="100" x="40" y="430" w="710" h="420" option="1"/>
    <line x1="40" y1="880" x2="754" y2="880"/>
    <field id="3" x="250" y="900" w="300" h="26" size="12" align="center" format="yyyy년 MM월 dd일"/>
    <text x="40" y="950" w="120" h="24">의료기관</text>
    <field id="101003" x="160" y="950" w="380" h="24"/>
    <text x="40" y="980" w="120" h="24">주    소</text>
    <field id="101010" x="160" y="980" w="380" h="24"/>
    <text x="40" y="1010" w="120" h="24">면허번호</text>
    <field id="301002" x="160" y="1010" w="150" h="24"/>
    <text x="330" y="1010" w="80" h="24">의 사</text>
    <field id="301001" x="410" y="1010" w="130" h="24"/>
    <field id="101014" x="560" y="940" w="70" h="70"/>
    <field id="301006" x="560" y="1010" w="40" h="40"/>
  </page>
</ubdoc>
$ubdoc$, 'UTF8'))
  ON CONFLICT (DocumentID) DO NOTHING;
INSERT INTO UBE_Documents (DocumentID, CategoryID, DocumentTypeID, DocumentLibID, Title, IsModify, IsDelete, CreateUserID, LastEditUserID, CreatedDatetime, LastEditDateTime, DocumentLibInfoOLD, DocumentRegisterType, DocumentBinary)
  VALUES (2, 1, 2, '1002', '소견서', 0, 0, 'admin', 'admin', '2024-02-01', '2024-02-01', 2, 0, convert_to($ubdoc$<?xml version="1.0" encoding="utf-8"?>
<ubdoc version="1" width="794" height="1123">
  <page>
    <text x="40" y="40" w="180" h="20" size="9">연번호</text>
    <field id="601001" x="100" y="40" w="160" h="20" size="9"/>
    <text x="0" y="70" w="794" h="44" size="22" bold="1" align="center">소 견 서</text>
    <line x1="40" y1="120" x2="754" y2="120"/>
    <text x="40" y="130" w="100" h="24">성    명</text>
    <field id="201001" x="140" y="130" w="180" h="24"/>
    <text x="340" y="130" w="110" h="24">주민등록번호</text>
    <field id="201002" x="450" y="130" w="300" h="24"/>
    <text x="40" y="160" w="100" h="24">성    별</text>
    <field id="201005" x="140" y="160" w="180" h="24"/>
    <text x="340" y="160" w="110" h="24">등록번호</text>
    <field id="201010" x="450" y="160" w="300" h="24"/>
    <text x="40" y="190" w="100" h="24">주    소</text>
    <field id="201007" x="140" y="190" w="610" h="24"/>
    <text x="40" y="230" w="100" h="24">병    명</text>
    <field id="402003" x="140" y="230" w="610" h="100" option="1"/>
    <text x="40" y="340" w="100" h="24">상    태</text>
    <field id="402014" x="140" y="340" w="610" h="80" option="1"/>
    <text x="40" y="430" w="100" h="24">소    견</text>
    <field id="100" x="40" y="460" w="710" h="400" option="1"/>
    <line x1="40" y1="880" x2="754" y2="880"/>
    <field id="3" x="250" y="900" w="300" h="26" size="12" align="center" format="yyyy년 MM월 dd일"/>
    <text x="40" y="950" w="120" h="24">의료기관</text>
    <field id="101003" x="160" y="950" w="380" h="24"/>
    <text x="40" y="980" w="120" h="24">주    소</text>
    <field id="101010" x="160" y="980" w="380" h="24"/>
    <text x="40" y="1010" w="120" h="24">면허번호</text>
    <field id="301002" x="160" y="1010" w="150" h="24"/>
    <text x="330" y="1010" w="80" h="24">의 사</text>
    <field id="301001" x="410" y="1010" w="130" h="24"/>
    <field id="101014" x="560" y="940" w="70" h="70"/>
    <field id="301006" x="560" y="1010" w="40" h="40"/>
  </page>
</ubdoc>
$ubdoc$, 'UTF8'))
  ON CONFLICT (DocumentID) DO NOTHING;
INSERT INTO UBE_Documents (DocumentID, CategoryID, DocumentTypeID, DocumentLibID, Title, IsModify, IsDelete, CreateUserID, LastEditUserID, CreatedDatetime, LastEditDateTime, DocumentLibInfoOLD, DocumentRegisterType, DocumentBinary)
  VALUES (3, 2, 3, '1003', '진료확인서', 0, 0, 'admin', 'admin', '2024-03-05', '2024-03-05', 3, 0, convert_to($ubdoc$<?xml version="1.0" encoding="utf-8"?>
<ubdoc version="1" width="794" height="1123">
  <page>
    <text x="40" y="40" w="180" h="20" size="9">연번호</text>
    <field id="601001" x="100" y="40" w="160" h="20" size="9"/>
    <text x="0" y="70" w="794" h="44" size="22" bold="1" align="center">진 료 확 인 서</text>
    <line x1="40" y1="120" x2="754" y2="120"/>
    <text x="40" y="130" w="100" h="24">성    명</text>
    <field id="201001" x="140" y="130" w="180" h="24"/>
    <text x="340" y="130" w="110" h="24">주민등록번호</text>
    <field id="201002" x="450" y="130" w="300" h="24"/>
    <text x="40" y="160" w="100" h="24">성    별</text>
    <field id="201005" x="140" y="160" w="180" h="24"/>
    <text x="340" y="160" w="110" h="24">등록번호</text>
    <field id="201010" x="450" y="160" w="300" h="24"/>
    <text x="40" y="190" w="100" h="24">주    소</text>
    <field id="201007" x="140" y="190" w="610" h="24"/>
    <text x="40" y="230" w="100" h="24">병    명</text>
    <field id="402003" x="140" y="230" w="470" h="80" option="1"/>
    <field id="402004" x="620" y="230" w="130" h="80" option="1"/>
    <text x="40" y="320" w="100" h="24">통원기간</text>
    <field id="401001" x="140" y="320" w="160" h="24" format="yyyy-MM-dd"/>
    <text x="300" y="320" w="20" h="24">~</text>
    <field id="401010" x="320" y="320" w="160" h="24" format="yyyy-MM-dd"/>
    <text x="490" y="320" w="80" h="24">통원일수</text>
    <field id="401008" x="570" y="320" w="180" h="24"/>
    <text x="40" y="360" w="100" h="24">주요 증상</text>
    <field id="403001" x="140" y="360" w="610" h="120" option="1"/>
    <text x="40" y="490" w="100" h="24">처방 내역</text>
    <field id="405001" x="140" y="490" w="610" h="370" option="1"/>
    <line x1="40" y1="880" x2="754" y2="880"/>
    <field id="3" x="250" y="900" w="300" h="26" size="12" align="center" format="yyyy년 MM월 dd일"/>
    <text x="40" y="950" w="120" h="24">의료기관</text>
    <field id="101003" x="160" y="950" w="380" h="24"/>
    <text x="40" y="980" w="120" h="24">주    소</text>
    <field id="101010" x="160" y="980" w="380" h="24"/>
    <text x="40" y="1010" w="120" h="24">면허번호</text>
    <field id="301002" x="160" y="1010" w="150" h="24"/>
    <text x="330" y="1010" w="80" h="24">의 사</text>
    <field id="301001" x="410" y="1010" w="130" h="24"/>
    <field id="101014" x="560" y="940" w="70" h="70"/>
    <field id="301006" x="560" y="1010" w="40" h="40"/>
  </page>
  <page>
    <text x="0" y="70" w="794" h="40" size="18" bold="1" align="center">진료 내역 (계속)</text>
    <text x="40" y="130" w="100" h="24">비    고</text>
    <field id="101" x="40" y="160" w="710" h="700" option="1"/>
  </page>
</ubdoc>
$ubdoc$, 'UTF8'))
  ON CONFLICT (DocumentID) DO NOTHING;
SELECT setval('ube_documents_documentid_seq', greatest((SELECT max(DocumentID) FROM UBE_Documents), 1));
INSERT INTO UBE_Keywords (KeywordID, Keyword) VALUES (1, '진단서'), (2, '일반'), (3, '소견서'), (4, '확인서'), (5, '통원') ON CONFLICT (KeywordID) DO NOTHING;
SELECT setval('ube_keywords_keywordid_seq', 5);
INSERT INTO UBE_DocumentsKeywords (DocumentID, KeywordID) SELECT * FROM (VALUES (1, 1), (1, 2), (2, 3), (3, 4), (3, 5)) v WHERE NOT EXISTS (SELECT 1 FROM UBE_DocumentsKeywords);
