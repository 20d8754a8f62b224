-- FForm's test clinic: users (doc1/1234 doctor, nurse1 password near expiry, old1 expired, new1 must set one,
-- gone1 denied), the hospital and two patients. Loaded by the tests and by `bash start.sh fform`.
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
