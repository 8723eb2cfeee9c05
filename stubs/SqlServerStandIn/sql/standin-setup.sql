-- SQL Server stand-in (written for this project): PostgreSQL functions and operators that stand in
-- for the SQL Server built-ins and semantics that the T-SQL EF6's SQL Server provider writes (and the
-- stand-in's text rewrite keeps) relies on: string "+", a bit column compared with 1 or 0, LEN,
-- CHARINDEX, GETDATE, DATEPART/DATEADD/DATEDIFF, NEWID, ... Safe to run again.

CREATE SCHEMA IF NOT EXISTS dbo;

-- string + string (SQL Server's concatenation); NULL + x is NULL as in SQL Server.
CREATE OR REPLACE FUNCTION public.standin_text_add(text, text) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$ SELECT $1 || $2 $$;

-- bit compared with an integer literal: EF writes "[Flag] = 1", "0 = [Flag]", "[Flag] <> 1".
CREATE OR REPLACE FUNCTION public.standin_bool_eq_int(boolean, integer) RETURNS boolean
    LANGUAGE sql IMMUTABLE AS $$ SELECT $1 = ($2 <> 0) $$;
CREATE OR REPLACE FUNCTION public.standin_int_eq_bool(integer, boolean) RETURNS boolean
    LANGUAGE sql IMMUTABLE AS $$ SELECT ($1 <> 0) = $2 $$;
CREATE OR REPLACE FUNCTION public.standin_bool_ne_int(boolean, integer) RETURNS boolean
    LANGUAGE sql IMMUTABLE AS $$ SELECT $1 <> ($2 <> 0) $$;
CREATE OR REPLACE FUNCTION public.standin_int_ne_bool(integer, boolean) RETURNS boolean
    LANGUAGE sql IMMUTABLE AS $$ SELECT ($1 <> 0) <> $2 $$;

DO $standin$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator o JOIN pg_namespace n ON n.oid = o.oprnamespace
                   WHERE n.nspname = 'public' AND o.oprname = '+' AND o.oprleft = 'text'::regtype AND o.oprright = 'text'::regtype) THEN
        CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = public.standin_text_add);
    END IF;
    IF NOT EXISTS (SELECT 1 FROM pg_operator o JOIN pg_namespace n ON n.oid = o.oprnamespace
                   WHERE n.nspname = 'public' AND o.oprname = '=' AND o.oprleft = 'boolean'::regtype AND o.oprright = 'integer'::regtype) THEN
        CREATE OPERATOR public.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = public.standin_bool_eq_int);
        CREATE OPERATOR public.= (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = public.standin_int_eq_bool);
        CREATE OPERATOR public.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = public.standin_bool_ne_int);
        CREATE OPERATOR public.<> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = public.standin_int_ne_bool);
    END IF;
END
$standin$;

-- LEN: length without trailing blanks.
CREATE OR REPLACE FUNCTION public.len(text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$ SELECT length(rtrim($1, ' ')) $$;

-- DATALENGTH of a string: bytes of its UTF-16 form, as for nvarchar.
CREATE OR REPLACE FUNCTION public.datalength(text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$ SELECT 2 * length($1) $$;

-- CHARINDEX(find, in[, start]): 1-based position, 0 when not found.
CREATE OR REPLACE FUNCTION public.charindex(text, text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$ SELECT strpos($2, $1) $$;
CREATE OR REPLACE FUNCTION public.charindex(text, text, integer) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN strpos(substr($2, greatest($3, 1)), $1) = 0 THEN 0
                ELSE strpos(substr($2, greatest($3, 1)), $1) + greatest($3, 1) - 1 END $$;

CREATE OR REPLACE FUNCTION public.getdate() RETURNS timestamp
    LANGUAGE sql STABLE AS $$ SELECT localtimestamp $$;
CREATE OR REPLACE FUNCTION public.sysdatetime() RETURNS timestamp
    LANGUAGE sql STABLE AS $$ SELECT localtimestamp $$;
CREATE OR REPLACE FUNCTION public.getutcdate() RETURNS timestamp
    LANGUAGE sql STABLE AS $$ SELECT (now() AT TIME ZONE 'UTC') $$;
CREATE OR REPLACE FUNCTION public.sysutcdatetime() RETURNS timestamp
    LANGUAGE sql STABLE AS $$ SELECT (now() AT TIME ZONE 'UTC') $$;
CREATE OR REPLACE FUNCTION public.sysdatetimeoffset() RETURNS timestamptz
    LANGUAGE sql STABLE AS $$ SELECT now() $$;

CREATE OR REPLACE FUNCTION public.newid() RETURNS uuid
    LANGUAGE sql VOLATILE AS $$ SELECT gen_random_uuid() $$;

-- SQL Server date-part names (the rewrite passes the unit as text).
CREATE OR REPLACE FUNCTION public.standin_unit(text) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE lower($1)
        WHEN 'yy' THEN 'year' WHEN 'yyyy' THEN 'year'
        WHEN 'qq' THEN 'quarter' WHEN 'q' THEN 'quarter'
        WHEN 'mm' THEN 'month' WHEN 'm' THEN 'month'
        WHEN 'dy' THEN 'doy' WHEN 'y' THEN 'doy' WHEN 'dayofyear' THEN 'doy'
        WHEN 'dd' THEN 'day' WHEN 'd' THEN 'day'
        WHEN 'wk' THEN 'week' WHEN 'ww' THEN 'week'
        WHEN 'dw' THEN 'dow' WHEN 'weekday' THEN 'dow'
        WHEN 'hh' THEN 'hour' WHEN 'mi' THEN 'minute' WHEN 'n' THEN 'minute'
        WHEN 'ss' THEN 'second' WHEN 's' THEN 'second'
        WHEN 'ms' THEN 'millisecond' WHEN 'mcs' THEN 'microsecond'
        ELSE lower($1) END $$;

CREATE OR REPLACE FUNCTION public.datepart(text, timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE public.standin_unit($1)
        WHEN 'dow' THEN extract(dow FROM $2)::integer + 1
        WHEN 'second' THEN floor(extract(second FROM $2))::integer
        WHEN 'millisecond' THEN (extract(milliseconds FROM $2)::integer % 1000)
        ELSE date_part(public.standin_unit($1), $2)::integer END $$;

CREATE OR REPLACE FUNCTION public.dateadd(text, integer, timestamp) RETURNS timestamp
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE public.standin_unit($1)
        WHEN 'quarter' THEN $3 + make_interval(months => 3 * $2)
        WHEN 'week' THEN $3 + make_interval(weeks => $2)
        WHEN 'doy' THEN $3 + make_interval(days => $2)
        WHEN 'millisecond' THEN $3 + $2 * interval '1 millisecond'
        ELSE $3 + ($2 || ' ' || public.standin_unit($1))::interval END $$;

CREATE OR REPLACE FUNCTION public.datediff(text, timestamp, timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE public.standin_unit($1)
        WHEN 'year' THEN (date_part('year', $3) - date_part('year', $2))::integer
        WHEN 'quarter' THEN ((date_part('year', $3) - date_part('year', $2)) * 4 + date_part('quarter', $3) - date_part('quarter', $2))::integer
        WHEN 'month' THEN ((date_part('year', $3) - date_part('year', $2)) * 12 + date_part('month', $3) - date_part('month', $2))::integer
        WHEN 'week' THEN ((date_trunc('week', $3 + interval '1 day')::date - date_trunc('week', $2 + interval '1 day')::date) / 7)::integer
        WHEN 'day' THEN ($3::date - $2::date)
        WHEN 'doy' THEN ($3::date - $2::date)
        WHEN 'hour' THEN ((extract(epoch FROM date_trunc('hour', $3)) - extract(epoch FROM date_trunc('hour', $2))) / 3600)::integer
        WHEN 'minute' THEN ((extract(epoch FROM date_trunc('minute', $3)) - extract(epoch FROM date_trunc('minute', $2))) / 60)::integer
        WHEN 'second' THEN (extract(epoch FROM date_trunc('second', $3)) - extract(epoch FROM date_trunc('second', $2)))::integer
        ELSE (extract(epoch FROM ($3 - $2)) * 1000)::integer END $$;

CREATE OR REPLACE FUNCTION public.datename(text, timestamp) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE public.standin_unit($1)
        WHEN 'month' THEN trim(to_char($2, 'Month'))
        WHEN 'dow' THEN trim(to_char($2, 'Day'))
        ELSE public.datepart($1, $2)::text END $$;

CREATE OR REPLACE FUNCTION public.square(double precision) RETURNS double precision
    LANGUAGE sql IMMUTABLE AS $$ SELECT $1 * $1 $$;

-- sys.columns and OBJECT_ID('Table'), as read by "SELECT name FROM sys.columns WHERE object_id =
-- OBJECT_ID('Leads')": a table name without schema is looked up in dbo, with its case as written.
CREATE SCHEMA IF NOT EXISTS sys;
CREATE OR REPLACE FUNCTION public.object_id(text) RETURNS bigint
    LANGUAGE sql STABLE AS $$
    SELECT to_regclass(CASE WHEN position('.' IN $1) > 0
                            THEN quote_ident(replace(replace(split_part($1, '.', 1), '[', ''), ']', '')) || '.' ||
                                 quote_ident(replace(replace(split_part($1, '.', 2), '[', ''), ']', ''))
                            ELSE 'dbo.' || quote_ident(replace(replace($1, '[', ''), ']', '')) END)::oid::bigint $$;
-- Made only when missing: replacing a view locks it (ACCESS EXCLUSIVE) at every start. To change
-- its definition, drop it first.
DO $standin$
BEGIN
    IF to_regclass('sys.columns') IS NULL THEN
        CREATE VIEW sys.columns AS
            SELECT a.attname::text AS name, a.attrelid::bigint AS object_id, a.attnum::integer AS column_id
              FROM pg_attribute a
             WHERE a.attnum > 0 AND NOT a.attisdropped
             ORDER BY a.attrelid, a.attnum;
    END IF;
END
$standin$;
