-- FForm's test clinic: users (doc1/1234 doctor, nurse1 password near expiry, old1 expired, new1 must set one,
-- gone1 denied), the hospital, two patients, a visit with prescriptions and a legacy document. Loaded by the
-- tests and by `bash start.sh fform`.
DELETE FROM USERINFO WHERE USERID IN ('doc1','nurse1','old1','new1','gone1');
INSERT INTO USERINFO (USERID, PASSWORD, UNAME, YOYANGNUM, DOCTOR, ACCESSDENY, PWDINVALID, PWDSETDATE, LICENSE) VALUES
 ('doc1','1234','김의사','12345678',1,0,false,to_char(now(),'YYYYMMDD'),'11111'),
 ('nurse1','abcd','이간호','12345678',0,0,false,to_char(now() - interval '6 months' + interval '10 days','YYYYMMDD'),''),
 ('old1','abcd','박만료','12345678',0,0,false,to_char(now() - interval '7 months','YYYYMMDD'),''),
 ('new1','abcd','최신규','12345678',0,0,true,to_char(now(),'YYYYMMDD'),''),
 ('gone1','abcd','정퇴사','12345678',0,1,false,to_char(now(),'YYYYMMDD'),'');
DELETE FROM HOSINFO WHERE YOYANGNUM = '12345678';
INSERT INTO HOSINFO (YOYANGNUM, HNAME, ADDRESS, TELNO) VALUES ('12345678','노를라의원','서울시 중구 세종대로 1','02-123-4567');
DELETE FROM PATIENT WHERE CNO IN ('100','101'); DELETE FROM PATIENT1 WHERE CNO IN ('100','101');
INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI, ADDRESS, TEL, INTCNO, LASTVISIT) VALUES
 ('100','홍길동','M','1980-05-01','800501-1234567','서울시 종로구','010-1111-2222',100,current_date),
 ('101','성춘향','F','1992-03-15','920315-2234567','전북 남원시','010-3333-4444',101,current_date);
INSERT INTO PATIENT1 (CNO, TEL2) VALUES ('100','010-1111-2222'), ('101','010-3333-4444');
-- Patient 100's visit of a week ago (in this year's tables) with its diagnosis and prescriptions, for the
-- chart lookup (처방조회).
DO $$
DECLARE y integer := extract(year FROM current_date); d date := greatest(current_date - 7, date_trunc('year', current_date)::date); t text;
BEGIN
  FOREACH t IN ARRAY ARRAY['JSO', 'DISO', 'TRO', 'TRETCO', 'SUTAKCODEO', 'TRVIEWIDXO'] LOOP
    EXECUTE format('DELETE FROM %s%s WHERE WNO = 1001', t, y);
  END LOOP;
  EXECUTE format('INSERT INTO JSO%s (WNO, CNO, JSDATE, JINTIME, CHOJAE, DOCTORUID, PHENOM, SHUT) VALUES '
    '(1001, ''100'', %L, ''10:30'', ''1'', ''doc1'', ''사흘 전부터 기침, 가래'', ''급성 기관지염 소견'')', y, d);
  EXECUTE format('INSERT INTO DISO%s (WNO, ONO, SCODE, KNAME, ENAME) VALUES (1001, 1, ''J20.9'', ''상세불명의 급성 기관지염'', ''Acute bronchitis, unspecified'')', y);
  EXECUTE format('INSERT INTO TRO%s (WNO, ONO, TRCODE, CGCODE, KNAME, ITEM, TRDAY, TRDOSE, FACECODE) VALUES '
    '(1001, 1, ''AMX'', ''644900310'', ''아목시실린캡슐500mg'', ''0401'', 5, 3, ''AMX500''), '
    '(1001, 2, ''CDW'', ''641804560'', ''코대원포르테시럽'', ''0401'', 5, 3, ''CDW''), '
    '(1001, 3, ''CBC'', ''B1010'', ''일반혈액검사(CBC)'', ''1001'', 1, 1, ''CBC'')', y);
  EXECUTE format('INSERT INTO TRETCO%s (WNO, ONO, MRES) VALUES (1001, 1, NULL), (1001, 2, NULL), (1001, 3, ''정상'')', y);
  EXECUTE format('INSERT INTO SUTAKCODEO%s (WNO, ONO, TRCNT) VALUES (1001, 1, 3), (1001, 2, 3), (1001, 3, 1)', y);
  EXECUTE format('INSERT INTO TRVIEWIDXO%s (WNO, ONO, VIEWIDX) VALUES (1001, 1, 1), (1001, 2, 2), (1001, 3, 3)', y);
END $$;
-- A legacy (DIDOS) diagnosis issued to patient 100: the template 일반진단서 (TEMPLATE.DID) and the document,
-- a row of its table JDS<FILENAME>.
DROP TABLE IF EXISTS JDSDIAG;
CREATE TABLE JDSDIAG (JDSID varchar(20), BRKDATE timestamp, CHARTNO1 varchar(20), PATIENT1 varchar(50), ADDRESS1 varchar(200),
  DIAG1 text, ORDERNUM1 varchar(20), DOCTOR1 varchar(40), LICENSE1 varchar(20));
INSERT INTO JDSDIAG VALUES ('1', current_date - 40 + time '14:20', '100', '홍길동', '서울시 종로구', '요추의 염좌 및 긴장', '2019-0012', '김의사', '11111');
DELETE FROM TEMPLATE WHERE FILENAME = 'DIAG';
INSERT INTO TEMPLATE (NAME, FILENAME, DID) VALUES ('일반진단서', 'DIAG', $did$<?xml version="1.0" encoding="utf-8"?>
<ubdoc version="1" width="794" height="1123">
  <page>
    <text x="40" y="40" w="180" h="20" size="9">연번호</text>
    <field id="601001" x="100" y="40" w="160" h="20" size="9"/>
    <text x="0" y="70" w="794" h="44" size="22" bold="1" align="center">진 단 서</text>
    <line x1="40" y1="120" x2="754" y2="120"/>
    <text x="40" y="130" w="100" h="24">성    명</text>
    <field id="201001" x="140" y="130" w="180" h="24"/>
    <text x="340" y="130" w="110" h="24">등록번호</text>
    <field id="201010" x="450" y="130" w="300" h="24"/>
    <text x="40" y="160" w="100" h="24">주    소</text>
    <field id="201007" x="140" y="160" w="610" h="24"/>
    <text x="40" y="200" w="100" h="24">병    명</text>
    <field id="402003" x="140" y="200" w="610" h="120" option="1"/>
    <line x1="40" y1="880" x2="754" y2="880"/>
    <text x="40" y="1010" w="120" h="24">면허번호</text>
    <field id="301002" x="160" y="1010" w="150" h="24"/>
    <text x="330" y="1010" w="80" h="24">의 사</text>
    <field id="301001" x="410" y="1010" w="130" h="24"/>
  </page>
</ubdoc>
$did$);
