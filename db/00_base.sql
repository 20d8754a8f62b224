-- Base of the clinic database YSR2000 in PostgreSQL: schema dba (made by setup.sh), search_path.
SET search_path = dba, public;
