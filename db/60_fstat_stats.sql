-- FStat statistics (006 FStatSearchCls): the tables the statistics' SQL reads, the per-year
-- tables (made by dba.fstat_make_year(y) for a given year), and PostgreSQL forms of the SQL Anywhere
-- functions and the clinic's own functions that the given SQL calls in PostgreSQL mode.
SET search_path = dba, public;

-- ===== SQL Anywhere functions that the statistics' SQL calls in PostgreSQL mode =====
CREATE OR REPLACE FUNCTION dba.month(d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(month FROM d)::integer $$;
CREATE OR REPLACE FUNCTION dba.month(d timestamptz) RETURNS integer LANGUAGE sql STABLE AS $$ SELECT extract(month FROM d)::integer $$;
CREATE OR REPLACE FUNCTION dba.month(d text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(month FROM d::timestamp)::integer $$;
CREATE OR REPLACE FUNCTION dba.year(d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(year FROM d)::integer $$;
CREATE OR REPLACE FUNCTION dba.year(d timestamptz) RETURNS integer LANGUAGE sql STABLE AS $$ SELECT extract(year FROM d)::integer $$;
CREATE OR REPLACE FUNCTION dba.year(d text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(year FROM d::timestamp)::integer $$;
CREATE OR REPLACE FUNCTION dba.day(d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(day FROM d)::integer $$;
CREATE OR REPLACE FUNCTION dba.day(d timestamptz) RETURNS integer LANGUAGE sql STABLE AS $$ SELECT extract(day FROM d)::integer $$;
CREATE OR REPLACE FUNCTION dba.day(d text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(day FROM d::timestamp)::integer $$;
CREATE OR REPLACE FUNCTION dba.getdate() RETURNS timestamp LANGUAGE sql STABLE AS $$ SELECT localtimestamp(0) $$;
-- DATEDIFF(part, a, b): whole parts from a to b (year/month/day/hh/mi/ss as SQL Anywhere spells them)
CREATE OR REPLACE FUNCTION dba.datediff(part text, a timestamp, b timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE lower(part)
    WHEN 'year' THEN (extract(year FROM b) - extract(year FROM a))::integer
    WHEN 'yy' THEN (extract(year FROM b) - extract(year FROM a))::integer
    WHEN 'month' THEN ((extract(year FROM b) - extract(year FROM a)) * 12 + extract(month FROM b) - extract(month FROM a))::integer
    WHEN 'mm' THEN ((extract(year FROM b) - extract(year FROM a)) * 12 + extract(month FROM b) - extract(month FROM a))::integer
    WHEN 'day' THEN (b::date - a::date)
    WHEN 'dd' THEN (b::date - a::date)
    WHEN 'hh' THEN floor(extract(epoch FROM b - a) / 3600)::integer
    WHEN 'hour' THEN floor(extract(epoch FROM b - a) / 3600)::integer
    WHEN 'mi' THEN floor(extract(epoch FROM b - a) / 60)::integer
    WHEN 'minute' THEN floor(extract(epoch FROM b - a) / 60)::integer
    ELSE floor(extract(epoch FROM b - a))::integer END $$;
-- DATEFORMAT(d, 'yyyy-mm-dd hh:nn:ss') → to_char
CREATE OR REPLACE FUNCTION dba.dateformat(d timestamp, fmt text) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$
  SELECT to_char(d, replace(replace(replace(upper(fmt), 'NN', 'MI'), 'HH', 'HH24'), 'HH2424', 'HH24')) $$;
CREATE OR REPLACE FUNCTION dba.dateformat(d text, fmt text) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$ SELECT dba.dateformat(d::timestamp, fmt) $$;
-- STRING(a, b): concatenation
CREATE OR REPLACE FUNCTION dba.string(a text, b text) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$ SELECT concat(a, b) $$;
CREATE OR REPLACE FUNCTION dba.string(a numeric, b text) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$ SELECT concat(a, b) $$;
CREATE OR REPLACE FUNCTION dba.string(a double precision, b text) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$ SELECT concat(a, b) $$;
CREATE OR REPLACE FUNCTION dba.string(a text, b text, c text) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$ SELECT concat(a, b, c) $$;
-- STR(n, len): the number right-aligned in len characters
CREATE OR REPLACE FUNCTION dba.str(n numeric, len integer) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$ SELECT lpad(round(n)::text, len) $$;
CREATE OR REPLACE FUNCTION dba.charindex(s text, str text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT strpos(str, s) $$;
CREATE OR REPLACE FUNCTION dba.truncnum(x numeric, n integer) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$ SELECT trunc(x, n) $$;
CREATE OR REPLACE FUNCTION dba.truncnum(x double precision, n integer) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$ SELECT trunc(x::numeric, n) $$;
CREATE OR REPLACE FUNCTION dba.round(x double precision, n integer) RETURNS double precision LANGUAGE sql IMMUTABLE AS $$ SELECT round(x::numeric, n)::double precision $$;
-- MRound(x, unit, mode): to the unit; mode 0 rounds, 1 truncates, 2 rounds up (as UBMath.MRound)
CREATE OR REPLACE FUNCTION dba.mround(x numeric, unit numeric, mode integer) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN unit = 0 THEN x WHEN mode = 1 THEN trunc(x / unit) * unit WHEN mode = 2 THEN ceil(x / unit) * unit ELSE round(x / unit) * unit END $$;
CREATE OR REPLACE FUNCTION dba.mround(x double precision, unit double precision, mode integer) RETURNS double precision LANGUAGE sql IMMUTABLE AS $$
  SELECT dba.mround(x::numeric, unit::numeric, mode)::double precision $$;
CREATE OR REPLACE FUNCTION dba.strtoint(s text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT nullif(regexp_replace(coalesce(s, ''), '[^0-9-]', '', 'g'), '')::integer $$;
DO $$ BEGIN CREATE DOMAIN dba.double AS double precision; EXCEPTION WHEN duplicate_object THEN NULL; END $$;

-- SQL Anywhere converts between numbers and strings on its own; the given SQL applies string functions to
-- number columns (LENGTH(JRMM), substr(JRMM, 1, 2) - 10) and REPLACE to dates.
CREATE OR REPLACE FUNCTION dba.length(n integer) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT length(n::text) $$;
CREATE OR REPLACE FUNCTION dba.substr(n integer, f integer, c integer) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT nullif(substr(n::text, f, c), '')::integer $$;
CREATE OR REPLACE FUNCTION dba.replace(d date, a text, b text) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT replace(to_char(d, 'YYYY-MM-DD'), a, b) $$;
CREATE OR REPLACE FUNCTION dba.datediff(part text, a time, b time) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT dba.datediff(part, current_date + a, current_date + b) $$;

-- ===== The clinic's own functions =====
-- 보험구분 코드 → 이름 (JS.UDEPT: 0 일반, 1 직장조합, 2 국민공단, 3/4 의료급여1/2종, 5 자보, 6 산재, 7 재해, 8 공상)
CREATE OR REPLACE FUNCTION dba.getudepttohan(udept text) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE trim(udept) WHEN '0' THEN '일반' WHEN '1' THEN '직장조합' WHEN '2' THEN '국민공단' WHEN '3' THEN '의료급여1종'
    WHEN '4' THEN '의료급여2종' WHEN '5' THEN '자보' WHEN '6' THEN '산재' WHEN '7' THEN '재해' WHEN '8' THEN '공상' ELSE '기타' END $$;
CREATE OR REPLACE FUNCTION dba.getudepttohan(udept integer) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$ SELECT dba.getudepttohan(udept::text) $$;
-- 주민번호 가림: 1 → 앞 6자리-성별 1자리 뒤는 *
CREATE OR REPLACE FUNCTION dba.getregimasking(mode integer, pregi text) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN length(regexp_replace(coalesce(pregi, ''), '[^0-9]', '', 'g')) >= 7
    THEN substr(regexp_replace(pregi, '[^0-9]', '', 'g'), 1, 6) || '-' || substr(regexp_replace(pregi, '[^0-9]', '', 'g'), 7, 1) || '******'
    ELSE pregi END $$;
-- 만 나이 "YYY세MM개월" (앞 3자리가 나이)
CREATE OR REPLACE FUNCTION dba.getysrage(birthday timestamp, d timestamp) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$
  SELECT lpad(extract(year FROM age(d::date, birthday::date))::text, 3, '0') || '세' || lpad(extract(month FROM age(d::date, birthday::date))::text, 2, '0') || '개월' $$;
CREATE OR REPLACE FUNCTION dba.getysrage(birthday text, d timestamp) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$ SELECT dba.getysrage(birthday::timestamp, d) $$;
CREATE OR REPLACE FUNCTION dba.getysragetoage(age text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT dba.strtoint(substr(age, 1, 3)) $$;
-- 나이 문자열: 1세 미만 1개월 미만은 "N일", 2세 미만은 "N개월", 8세 미만은 "N세 M개월", 그 위는 "N세" (PersonAgeJsManager.GetAgeString과 같다)
CREATE OR REPLACE FUNCTION dba.getagestring(birthday timestamp, d timestamp) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE
    WHEN y < 1 AND m < 1 THEN (d::date - birthday::date)::text || '일'
    WHEN y < 2 THEN (y * 12 + m)::text || '개월'
    WHEN y < 8 THEN y::text || '세' || CASE WHEN m <> 0 THEN ' ' || m::text || '개월' ELSE '' END
    ELSE y::text || '세' END
  FROM (SELECT extract(year FROM age(d::date, birthday::date))::integer AS y, extract(month FROM age(d::date, birthday::date))::integer AS m) a $$;
CREATE OR REPLACE FUNCTION dba.getsexstr(gender text) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE upper(trim(gender)) WHEN 'M' THEN '남' WHEN 'F' THEN '여' WHEN '1' THEN '남' WHEN '2' THEN '여' WHEN '3' THEN '남' WHEN '4' THEN '여' ELSE '' END $$;
-- 진료과목 코드 → 이름 (심사평가원 진료과목 코드)
CREATE OR REPLACE FUNCTION dba.getsubjecttohan(subject text) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE lpad(trim(subject), 2, '0')
    WHEN '00' THEN '일반의' WHEN '01' THEN '내과' WHEN '02' THEN '신경과' WHEN '03' THEN '정신건강의학과' WHEN '04' THEN '외과'
    WHEN '05' THEN '정형외과' WHEN '06' THEN '신경외과' WHEN '07' THEN '흉부외과' WHEN '08' THEN '성형외과' WHEN '09' THEN '마취통증의학과'
    WHEN '10' THEN '산부인과' WHEN '11' THEN '소아청소년과' WHEN '12' THEN '안과' WHEN '13' THEN '이비인후과' WHEN '14' THEN '피부과'
    WHEN '15' THEN '비뇨의학과' WHEN '16' THEN '영상의학과' WHEN '17' THEN '방사선종양학과' WHEN '18' THEN '병리과' WHEN '19' THEN '진단검사의학과'
    WHEN '20' THEN '결핵과' WHEN '21' THEN '재활의학과' WHEN '22' THEN '핵의학과' WHEN '23' THEN '가정의학과' WHEN '24' THEN '응급의학과'
    WHEN '25' THEN '직업환경의학과' WHEN '26' THEN '예방의학과' WHEN '49' THEN '치과' WHEN '80' THEN '한방' ELSE coalesce(subject, '') END $$;
-- PCINFO.SUBJECT 는 정수
CREATE OR REPLACE FUNCTION dba.getsubjecttohan(subject integer) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$
  SELECT dba.getsubjecttohan(subject::text) $$;


-- ===== Tables =====
-- dba.fstat_columns(table, 'COL type, COL type, …'): CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS
-- for every column (tables shared with other parts get only the columns missing so far).
CREATE OR REPLACE FUNCTION dba.fstat_columns(t text, cols text) RETURNS void LANGUAGE plpgsql AS $$
DECLARE c text;
BEGIN
  PERFORM set_config('client_min_messages', 'warning', true);
  EXECUTE format('CREATE TABLE IF NOT EXISTS dba.%I ()', lower(t));
  FOREACH c IN ARRAY regexp_split_to_array(cols, '\s*,\s*') LOOP
    EXECUTE format('ALTER TABLE dba.%I ADD COLUMN IF NOT EXISTS %I %s', lower(t), lower(split_part(c, ' ', 1)), substr(c, length(split_part(c, ' ', 1)) + 2));
  END LOOP;
END $$;

SELECT dba.fstat_columns(t, c) FROM (VALUES
  ('ADM', 'ADMNO integer, AGE varchar(200), CHOJAE varchar(2), CNO varchar(200), DOCTORUID varchar(200), FREGI varchar(200), ISVAT integer, IWDATE timestamp, JINRYOSIL varchar(200), NEXTJS varchar(200), ROOMNO varchar(200), STATE integer, SUBJECT varchar(200), TBJINRYO integer, TWDATE date, UDEPT integer, WARD varchar(200), WNO integer, YHADRGNO varchar(200)'),
  ('APPROVALLINK', 'ADMOPD integer, BNO integer, RNO integer'),
  ('BASECODEUSER', 'CODE varchar(200), VALUE2 varchar(200)'),
  ('BILLI', 'ACTIVE integer, ADMNO integer, ATTACHEDYEAR integer, BNO integer, CNO varchar(200), HOSPITALNO integer, ISSUETYPE integer, PAYDATE date, RECVAMOUNT integer, RECVTAXAMOUNT integer, WNO integer'),
  ('BILLO', 'ACTIVE integer, ADMNO integer, ATTACHEDYEAR integer, BNO integer, BONGY integer, BONNGY integer, CHUNGGU integer, CNO varchar(200), HOSPITALNO integer, ISSUETYPE integer, PAYDATE date, PREPROCTAXPRI integer, RECVAMOUNT integer, RECVTAXAMOUNT integer, TAXJINRYOBI integer, WNO integer'),
  ('CHECKUP', 'BONINBUDAM integer, BREASTCANCERTYPECODEID integer, CERVICALCANCERTYPECODEID integer, CHECKUPCATEGORYTYPECODEID integer, CHECKUPDATE date, CHECKUPSTATUSCODEID integer, CHECKUPWORKPLACEAREATYPECODEID integer, CHECKUPYEAR integer, COLONOSCOPYTYPECODEID integer, ID integer, LIVERCANCERFIRSTTYPECODEID integer, LIVERCANCERSECONDTYPECODEID integer, OCCULTBLOODEXAMTYPECODEID integer, PATIENTNUMBER varchar(200), RESULTNOTIFICATIONDATE date, RESULTNOTIFICATIONTYPECODEID integer, STOMACHCANCERTYPECODEID integer, TOTJINRYOBI integer'),
  ('DISEACODE', 'DISCODE varchar(200), KNAME varchar(200), UCODE varchar(200)'),
  ('DISITEMP', 'KNAME varchar(200), ONO integer, SCODE varchar(200), WNO integer'),
  ('EVALUATION', 'CINGCODE varchar(200), G varchar(200), PART integer, SUB varchar(200)'),
  ('HOSINFO', 'STEP integer, YOYANGNUM varchar(200)'),
  ('INCOMEI', 'ACTIVE integer, AMOUNT integer, BNO integer, HOSPITALNO integer, PAYMETHOD integer'),
  ('INCOMEO', 'ACTIVE integer, AMOUNT integer, BNO integer, HOSPITALNO integer, PAYMETHOD integer'),
  ('JBCOMPANYLIB', 'JB_CODE varchar(200), JB_NAME varchar(200)'),
  ('JUSADOSE', 'CHASU integer, CNO varchar(200), LOTNO varchar(200), VCODE varchar(200), YNAME varchar(200)'),
  ('MIHOAN', 'APPRNO varchar(200), CARDAMT integer, CNO varchar(200), INDATE date'),
  ('PATIENT', 'ADDRESS varchar(200), BIRTHDAY date, CATEGORYNO integer, CNO varchar(200), FATHER varchar(200), GENDER varchar(200), LASTVISIT date, PATIENT varchar(200), POSTNUM varchar(200), PREGI varchar(200), PREGI_SEARCH varchar(200), SEQNO integer, STARTDATE date, TEL varchar(200), UDEPT integer'),
  ('PATIENT1', 'CNO varchar(200), ITEMP integer, STARTDATE date, TEL2 varchar(200)'),
  ('PATIENTFOLLOWUP', 'ACTIVE integer, CNO varchar(200), FUDATE date, JINRYOSIL varchar(200), MEMO varchar(200), WRITERUID varchar(200)'),
  ('PATIENTGROUPCODE', 'GROUPCODE integer, GROUPCODENO integer'),
  ('PATIENTGROUPS', 'CATEGORYNO integer, CNO varchar(200), GROUPCODENO integer, SEQNO integer, STARTDATE date'),
  ('PCINFO', 'SUBJECT varchar(200), YOYANGNUM varchar(200)'),
  ('POSTNUM', 'POST_DONG varchar(200), POST_NUM varchar(200)'),
  ('SCHED', 'CNO varchar(200), JINRYOSIL varchar(200), PATIENT varchar(200), PREGI varchar(200), SDATE date, SCHECK integer'),
  ('SUGACODE', 'CGCODE varchar(200), DRUG integer, KNAME varchar(200), UCODE varchar(200), MNAME varchar(200)'),
  ('TEMPLATE', 'CODE integer'),
  ('UBE_DOCUMENTS', 'DOCUMENTID varchar(200), USERDOCUMENTLIBINFOOLD varchar(200)'),
  ('UBE_ISSUEDDOCUMENTCUSTOMER', 'CUSTOMERNAME varchar(200), CUSTOMERNUMBER varchar(200), ISSUEDDOCUMENTSID varchar(200)'),
  ('UBE_ISSUEDDOCUMENTS', 'CREATEDATETIME timestamp, DOCUMENTID varchar(200), ISSUEDDOCUMENTSID varchar(200), TITLE varchar(200), USERID varchar(200)'),
  ('USERINFO', 'UNAME varchar(200), USERID varchar(200), YOYANGNUM varchar(200)'),
  ('VACCINE', 'CHASU integer, CNO varchar(200), EXPFLAG integer, VCODE varchar(200), VDATE date, VNAME varchar(200), SITE integer'),
  ('YAKGALIB', 'CGCODE varchar(200), CINGCODE varchar(200), ITEM varchar(200)'),
  ('YHPATMONTH', 'ADMNO integer, YHADRGNO varchar(200), YYYYMM varchar(200)'),
  ('RATE', 'GRATE double precision, YHGB integer, SDATE date, GNAME varchar(200), JGUBUN integer'),
  ('BASECODE', 'UCODE varchar(200), FACECODE varchar(200)'),
  ('DDOCDOCRECEIPT', 'CNO varchar(200), JSDATE date, GENDER varchar(200), STATUS integer, NAME varchar(200), BIRTHDAY date, JINRYOSIL varchar(200), PHONE varchar(200)'),
  ('OBVITAL', 'CNO varchar(200), EDC date, LMP date, JINRYOSIL varchar(200), USERID varchar(200), INDATE date, INTIME time')
) v(t, c);

-- The per-year tables of year y (JSO<y>, JSI<y>, TSUNABO<y>, … and the claim tables BMNOR<y>, …).
CREATE OR REPLACE FUNCTION dba.fstat_make_year(y integer) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  PERFORM dba.fstat_columns(t || y, c) FROM (VALUES
    ('BOHOJINRYO', 'KEEPCHUNGGU integer, WNO integer, JINRYOID integer'),
    ('CARDAPP', 'APAUTHNUM varchar(200), CARDCOMP varchar(200), RNO integer'),
    ('CARDSUNABI', 'ADMNO integer, APPRNO varchar(200), BILLSNP integer, BONGY integer, BONNGY integer, CARDSNP integer, CARDTYPE varchar(200), PAYDATE date, WNO integer'),
    ('CARDSUNABO', 'ADMNO integer, APPRNO varchar(200), BILLSNP integer, BONGY integer, BONNGY integer, CARDSNP integer, CARDTYPE varchar(200), PAYDATE date, WNO integer'),
    ('CASHRECEIPT', 'ADMNO integer, AUTHNUM varchar(200), AUTHPATH integer, CASHAMT integer, CNO varchar(200), GUBUN integer, ISSUEDATE date, ISTAX integer, WNO integer'),
    ('DISI', 'KNAME varchar(200), ONO integer, SCODE varchar(200), WNO integer, BSUSUL varchar(200)'),
    ('DISO', 'KNAME varchar(200), ONO integer, SCODE varchar(200), WNO integer, BSUSUL varchar(200)'),
    ('JSI', 'ADMNO integer, CHOJAE varchar(2), CNO varchar(200), DOCTORUID varchar(200), ISDISREG varchar(200), JINRYOSIL varchar(200), JSDATE date, TBJINRYO integer, UDEPT integer, WNO integer, GUMJIN integer, BCG integer, JJGUBUN integer, GRATE double precision'),
    ('JSO', 'ADMNO integer, AGE varchar(200), CHOJAE varchar(2), CNO varchar(200), DOCTORUID varchar(200), FREGI varchar(200), GYOBUDATE varchar(200), GYOBUNUM varchar(200), ISDISREG varchar(200), ISVAT integer, JINRYOSIL varchar(200), JINTIME time, JSDATE date, JSTIME time, JTUDAYS integer, KTFLAG integer, LASTJINDATE date, SUBJECT varchar(200), TBJINRYO integer, UDEPT integer, WNO integer, GUMJIN integer, BCG integer, JJGUBUN integer, GRATE double precision'),
    ('SUNABI', 'ADMNO integer, B01 integer, B02 integer, B03 integer, B04 integer, B05 integer, B06 integer, B07 integer, B08 integer, B09 integer, B10 integer, B11 integer, B12 integer, B13 integer, B14 integer, B15 integer, B16 integer, B17 integer, N01 integer, N02 integer, N03 integer, N04 integer, N05 integer, N06 integer, N07 integer, N08 integer, N09 integer, N10 integer, N11 integer, N12 integer, N13 integer, N14 integer, N15 integer, N16 integer, N17 integer, PAYDATE date, WNO integer'),
    ('SUNABO', 'ADMNO integer, B01 integer, B02 integer, B03 integer, B04 integer, B05 integer, B06 integer, B07 integer, B08 integer, B09 integer, B10 integer, B11 integer, B12 integer, B13 integer, B14 integer, B15 integer, B16 integer, B17 integer, N01 integer, N02 integer, N03 integer, N04 integer, N05 integer, N06 integer, N07 integer, N08 integer, N09 integer, N10 integer, N11 integer, N12 integer, N13 integer, N14 integer, N15 integer, N16 integer, N17 integer, PAYDATE date, WNO integer'),
    ('SUTAKCODEI', 'BUNUPGUBUN integer, ONO integer, WNO integer'),
    ('SUTAKCODEO', 'BUNUPGUBUN integer, ONO integer, WNO integer'),
    ('TRI', 'CGCODE varchar(200), CGSUGA varchar(20), ILSUGA integer, ITEM varchar(200), JBSUGA integer, KNAME varchar(200), ONO integer, SMETHOD integer, TRCODE varchar(200), TRDAY integer, TRDOSE double precision, USERID varchar(200), WNO integer, CDGUBUN integer, FACECODE varchar(200), SEPSYMBOL varchar(200), ILJUMSU integer, JBJUMSU integer, CGJUMSU integer'),
    ('TRO', 'CGCODE varchar(200), CGSUGA varchar(20), EFFECT varchar(200), ILSUGA integer, ITEM varchar(200), JBSUGA integer, KNAME varchar(200), ONO integer, SMETHOD integer, TRCODE varchar(200), TRDAY integer, TRDOSE double precision, USERID varchar(200), WNO integer, CDGUBUN integer, FACECODE varchar(200), SEPSYMBOL varchar(200), ILJUMSU integer, JBJUMSU integer, CGJUMSU integer'),
    ('TSTIMEO', 'ID integer, SUNABDATE date, WNO integer, SUNABTIME time'),
    ('TSUNABI', 'ADMNO integer, ALRDRCPT integer, BANK integer, BILL integer, BILLPRI1 integer, BILLPRI2 integer, BONGY integer, BONNGY integer, CARD integer, CHUNGGU integer, CUTPRICE integer, DISCOUNTPRI integer, ORDERPRI1 integer, ORDERPRI2 integer, PAYDATE date, RECVMONEY integer, SECT integer, TOTJINRYOBI integer, WNO integer, SUNABTIME time'),
    ('TSUNABO', 'ADMNO integer, ALRDRCPT integer, BILLPRI1 integer, BILLPRI2 integer, BONGY integer, BONNGY integer, CHUNGGU integer, CUTPRICE integer, DISCOUNTPRI integer, ORDERPRI1 integer, ORDERPRI2 integer, PAYDATE date, RECVMONEY integer, SECT integer, TOTJINRYOBI integer, WNO integer, SUNABTIME time')
  ) v(t, c);
  -- claim statements (YSRBohumTable): BM 보험, BH 보호, SJ 산재, JB 자보, JH 재해; CGJ = 정신과 선행등록
  PERFORM dba.fstat_columns(p || k || 'NOR' || y, 'CNO varchar(200), PATIENT varchar(200), JRMM integer, UDEPT integer, ADMOPD integer, ONO integer, SERIAL varchar(200), TOTSERIAL varchar(200), JJGUBUN integer, JINRYOBI integer, BONIN integer, CHUNGGU integer, TOTUNDER100 integer, CHUNGGUUNDER100 integer, BONINUNDER100 integer, UNAME varchar(200), UCODE varchar(200), JRSDATE date, ADMSDATE date, ADMEDATE date, OPDCNT integer, ADMCNT integer, JANGAE integer, TUYAKDAY integer, DRGNO varchar(200), CARDNUM varchar(200), GRADECGAEK integer'),
          dba.fstat_columns(p || k || 'DIS' || y, 'JRMM integer, ONO integer, DONO integer, CNO varchar(200), DISCODE varchar(200), SCODE varchar(200), BNAME varchar(200), KNAME varchar(200)'),
          dba.fstat_columns(p || k || 'TR' || y, 'JRMM integer, ONO integer, CNO varchar(200), CGC varchar(200), CGNAME varchar(200), TRDOSE double precision, TRCNT integer, TRDAY integer, GYOBUDATE varchar(200), GYOBUNUM varchar(200), UCODE varchar(200), ITEM varchar(200), PRICE integer')
    FROM unnest(ARRAY['', 'CGJ']) p, unnest(ARRAY['BM', 'BH', 'SJ', 'JB', 'JH']) k;
  -- 월별청구서 (ChungguMonthManager) leaves out a statement whose first diagnosis row has SURGERY 9
  PERFORM dba.fstat_columns(k || 'DIS' || y, 'SURGERY integer') FROM unnest(ARRAY['BM', 'BH']) k;
  PERFORM dba.fstat_columns(p || 'CGJINRYOBI' || y, 'JRMM integer, UDEPT integer, ADMOPD integer, UCODE varchar(200), GUNSU integer, TOTJINRYO integer, TOTUNDER100 integer, TOTBONIN integer, TOTBONINUNDER100 integer, TOTCHUNGGU integer, TOTCHUNGGUUNDER100 integer, GRADECGAEK integer') FROM unnest(ARRAY['', 'NR']) p;
END $$;

-- 보건소 통계 (PersonPublicHealthCenterManager): the year of d (given as 'yyyy-01-01').
-- 입원: ADM (IWDATE, TWDATE); 외래: JSO<year>. 실인원 = distinct patients, 연인원 = visits / inpatient days.
CREATE OR REPLACE FUNCTION dba.sp_GetStatPublicHealthCenter(d text)
RETURNS TABLE (LastIwCnt bigint, NowIwCnt bigint, NowTwCnt bigint, FuNowIwCnt bigint, NowIwYearCnt bigint, NowOutCnt bigint, NowOutYearCnt bigint)
LANGUAGE plpgsql AS $$
DECLARE y integer := extract(year FROM d::date)::integer;
        ys date := make_date(extract(year FROM d::date)::integer, 1, 1);
        ye date := make_date(extract(year FROM d::date)::integer, 12, 31);
BEGIN
  SELECT count(DISTINCT CNO) FILTER (WHERE IWDATE::date < ys AND (TWDATE IS NULL OR TWDATE::date >= ys)),
         count(DISTINCT CNO) FILTER (WHERE IWDATE::date BETWEEN ys AND ye),
         count(DISTINCT CNO) FILTER (WHERE TWDATE::date BETWEEN ys AND ye),
         count(DISTINCT CNO) FILTER (WHERE IWDATE::date <= ye AND (TWDATE IS NULL OR TWDATE::date > ye)),
         coalesce(sum(GREATEST(0, LEAST(coalesce(TWDATE::date, ye), ye) - GREATEST(IWDATE::date, ys))) FILTER (WHERE IWDATE::date <= ye AND (TWDATE IS NULL OR TWDATE::date >= ys)), 0)
    INTO LastIwCnt, NowIwCnt, NowTwCnt, FuNowIwCnt, NowIwYearCnt FROM dba.ADM;
  NowOutCnt := 0; NowOutYearCnt := 0;
  IF to_regclass('dba.jso' || y) IS NOT NULL THEN
    EXECUTE format('SELECT count(DISTINCT CNO), count(*) FROM dba.jso%s', y) INTO NowOutCnt, NowOutYearCnt;
  END IF;
  RETURN NEXT;
END $$;

-- ADM.STATE is a number in the statistics' SQL (A.STATE = 0 / 1); where another part made it a one-letter
-- code, keep its values as numbers ('0' → 0).
DO $$ BEGIN
  IF (SELECT data_type FROM information_schema.columns WHERE table_schema = 'dba' AND table_name = 'adm' AND column_name = 'state') <> 'integer' THEN
    ALTER TABLE dba.adm ALTER COLUMN state DROP DEFAULT;
    ALTER TABLE dba.adm ALTER COLUMN state TYPE integer USING nullif(trim(state), '')::integer;
    ALTER TABLE dba.adm ALTER COLUMN state SET DEFAULT 0;
  END IF;
END $$;

-- The per-year tables from 2010 (건강검진대상환자통계 reads every year from its 검진내원일 start year, the yearly
-- report the two years before) to this year, so the program finds them when it starts.
SELECT dba.fstat_make_year(y) FROM generate_series(2010, extract(year FROM now())::integer) y;
