-- Stand-in for SQL Server: the functions and operators that let PostgreSQL 15 take the T-SQL
-- the code writes. Loaded before db/schema.sql. What no function can cover (select top N,
-- convert(type, x[, style]), [name], the date part words of dateadd/datediff/datepart) the
-- data layer's SqlDialect rewrites before the statement reaches PostgreSQL: convert becomes
-- cast (or to_char for a date style) and dateadd(day, ...) becomes dateadd('day', ...).

-- isnull(x, y): y when x is null, in the type of x as T-SQL gives it. One function per type
-- pair the code uses: numbers, text (varchar and unknown literals go to text, and the result is
-- varchar, so that it compares as SQL Server compares texts: isnull(c, ' ') <> ' ' is false for ''),
-- dates, and a code column or text parameter with a number default.
drop function if exists isnull(text, text);
create function isnull(text, text) returns varchar
    language sql immutable as 'select coalesce($1, $2)';
create or replace function isnull(integer, integer) returns integer
    language sql immutable as 'select coalesce($1, $2)';
create or replace function isnull(bigint, bigint) returns bigint
    language sql immutable as 'select coalesce($1, $2)';
create or replace function isnull(numeric, numeric) returns numeric
    language sql immutable as 'select coalesce($1, $2)';
create or replace function isnull(double precision, double precision) returns double precision
    language sql immutable as 'select coalesce($1, $2)';
create or replace function isnull(timestamp, timestamp) returns timestamp
    language sql immutable as 'select coalesce($1, $2)';
create or replace function isnull(text, integer) returns text
    language sql immutable as 'select coalesce($1, $2::text)';
create or replace function isnull(text, numeric) returns text
    language sql immutable as 'select coalesce($1, $2::text)';
-- A number with a text default: T-SQL converts the text; a blank one counts as 0.
create or replace function isnull(integer, text) returns integer
    language sql immutable as 'select coalesce($1, nullif(trim($2), '''')::integer, 0)';
create or replace function isnull(numeric, text) returns numeric
    language sql immutable as 'select coalesce($1, nullif(trim($2), '''')::numeric, 0)';

-- T-SQL len: length without the trailing blanks.
create or replace function len(text) returns integer
    language sql immutable as 'select length(rtrim($1))';
create or replace function len(numeric) returns integer
    language sql immutable as 'select length($1::text)';

create or replace function getdate() returns timestamp
    language sql volatile as 'select localtimestamp';

create or replace function charindex(text, text) returns integer
    language sql immutable as 'select strpos($2, $1)';
create or replace function charindex(text, text, integer) returns integer
    language sql immutable as $$
        select case when strpos(substr($2, greatest($3, 1)), $1) = 0 then 0
                    else strpos(substr($2, greatest($3, 1)), $1) + greatest($3, 1) - 1 end $$;

-- Date parts as T-SQL names them (day/dd/d, month/mm/m, year/yy/yyyy, hour/hh, minute/mi/n,
-- second/ss/s, week/wk, quarter/qq); the data layer quotes the word.
create or replace function tsql_datepart_unit(text) returns text
    language sql immutable as $$
        select case lower($1)
            when 'dd' then 'day' when 'd' then 'day' when 'dy' then 'day' when 'y' then 'day'
            when 'mm' then 'month' when 'm' then 'month'
            when 'yy' then 'year' when 'yyyy' then 'year'
            when 'hh' then 'hour' when 'mi' then 'minute' when 'n' then 'minute'
            when 'ss' then 'second' when 's' then 'second'
            when 'wk' then 'week' when 'ww' then 'week' when 'qq' then 'quarter' when 'q' then 'quarter'
            else lower($1) end $$;

create or replace function dateadd(text, numeric, timestamp) returns timestamp
    language sql immutable as $$
        select case tsql_datepart_unit($1)
            when 'quarter' then $3 + make_interval(months => 3 * $2::integer)
            when 'week' then $3 + make_interval(weeks => $2::integer)
            else $3 + ($2 || ' ' || tsql_datepart_unit($1))::interval end $$;
create or replace function dateadd(text, numeric, text) returns timestamp
    language sql immutable as 'select dateadd($1, $2, $3::timestamp)';

create or replace function datepart(text, timestamp) returns integer
    language sql immutable as $$
        select case tsql_datepart_unit($1)
            when 'weekday' then extract(dow from $2)::integer + 1
            when 'dw' then extract(dow from $2)::integer + 1
            else date_part(tsql_datepart_unit($1), $2)::integer end $$;

-- datediff counts the boundaries crossed between the two dates, as T-SQL does.
create or replace function datediff(text, timestamp, timestamp) returns integer
    language sql immutable as $$
        select case tsql_datepart_unit($1)
            when 'year' then (extract(year from $3) - extract(year from $2))::integer
            when 'quarter' then ((extract(year from $3) - extract(year from $2)) * 4
                                 + extract(quarter from $3) - extract(quarter from $2))::integer
            when 'month' then ((extract(year from $3) - extract(year from $2)) * 12
                               + extract(month from $3) - extract(month from $2))::integer
            when 'week' then ((date_trunc('day', $3)::date - extract(dow from $3)::integer)
                              - (date_trunc('day', $2)::date - extract(dow from $2)::integer)) / 7
            when 'hour' then (extract(epoch from date_trunc('hour', $3) - date_trunc('hour', $2)) / 3600)::integer
            when 'minute' then (extract(epoch from date_trunc('minute', $3) - date_trunc('minute', $2)) / 60)::integer
            when 'second' then extract(epoch from date_trunc('second', $3) - date_trunc('second', $2))::integer
            else ($3::date - $2::date) end $$;

create or replace function year(timestamp) returns integer
    language sql immutable as 'select extract(year from $1)::integer';
create or replace function month(timestamp) returns integer
    language sql immutable as 'select extract(month from $1)::integer';
create or replace function day(timestamp) returns integer
    language sql immutable as 'select extract(day from $1)::integer';

create or replace function newid() returns uuid
    language sql volatile as 'select gen_random_uuid()';

-- The code's own rounding function (round half away from zero), for decimals and floats.
create or replace function roundfix(numeric, integer) returns numeric
    language sql immutable as 'select round($1, $2)';
create or replace function roundfix(double precision, integer) returns numeric
    language sql immutable as 'select round($1::numeric, $2)';
create or replace function round(double precision, integer) returns double precision
    language sql immutable as 'select round($1::numeric, $2)::double precision';

-- decode(x, search, result, default): the Oracle-style choice the code's pivots write
-- (sum(decode(XLXSBJDYZZB_YZID, 'BJ01', XLXSBJDYZZB_YZZ, 0)) as TZYZ_BJ01): result when x is
-- search (two nulls count as equal; trailing blanks do not count), else default.
create or replace function decode(text, text, numeric, numeric) returns numeric
    language sql immutable as $$
        select case when rtrim($1) = rtrim($2) or ($1 is null and $2 is null) then $3 else $4 end $$;

create or replace function isnumeric(text) returns integer
    language sql immutable as $$
        select case when $1 ~ '^\s*[-+]?([0-9]+\.?[0-9]*|\.[0-9]+)([eE][-+]?[0-9]+)?\s*$' then 1 else 0 end $$;

-- stuff(s, start, length, insert): deletes length characters at start and inserts there.
create or replace function stuff(text, integer, integer, text) returns text
    language sql immutable as $$
        select case when $2 < 1 or $2 > length($1) then null
                    else overlay($1 placing $4 from $2 for $3) end $$;

-- str(number, length, decimals): right-justified text; stars when it does not fit.
create or replace function str(numeric, integer default 10, integer default 0) returns text
    language sql immutable as $$
        select case when length(round($1, $3)::text) > $2 then repeat('*', $2)
                    else lpad(round($1, $3)::text, $2) end $$;

create or replace function replicate(text, integer) returns text
    language sql immutable as 'select repeat($1, $2)';

-- rtrim/ltrim of a number (T-SQL converts it to text first).
create or replace function rtrim(numeric) returns text
    language sql immutable as 'select $1::text';
create or replace function ltrim(numeric) returns text
    language sql immutable as 'select $1::text';

-- '+' joins strings as in T-SQL. Numbers keep their own '+'; only text (and varchar, which
-- PostgreSQL takes as text) reaches this one.
create or replace function tsql_concat(text, text) returns text
    language sql immutable as 'select $1 || $2';
do $$ begin
    create operator + (leftarg = text, rightarg = text, function = tsql_concat);
exception when duplicate_function then null;
end $$;

-- A code column compared with a number (XLXSJGBYZZ_YZZ > 0): T-SQL converts the text to the
-- number; a blank one counts as 0.
create or replace function tsql_text_number(text) returns numeric
    language sql immutable strict as $$ select coalesce(nullif(trim($1), ''), '0')::numeric $$;
create or replace function tsql_text_eq_int(text, integer) returns boolean
    language sql immutable strict as 'select tsql_text_number($1) = $2';
create or replace function tsql_text_ne_int(text, integer) returns boolean
    language sql immutable strict as 'select tsql_text_number($1) <> $2';
create or replace function tsql_text_gt_int(text, integer) returns boolean
    language sql immutable strict as 'select tsql_text_number($1) > $2';
create or replace function tsql_text_lt_int(text, integer) returns boolean
    language sql immutable strict as 'select tsql_text_number($1) < $2';
create or replace function tsql_text_ge_int(text, integer) returns boolean
    language sql immutable strict as 'select tsql_text_number($1) >= $2';
create or replace function tsql_text_le_int(text, integer) returns boolean
    language sql immutable strict as 'select tsql_text_number($1) <= $2';
do $$ begin
    create operator = (leftarg = text, rightarg = integer, function = tsql_text_eq_int);
exception when duplicate_function then null;
end $$;
do $$ begin
    create operator <> (leftarg = text, rightarg = integer, function = tsql_text_ne_int);
exception when duplicate_function then null;
end $$;
do $$ begin
    create operator > (leftarg = text, rightarg = integer, function = tsql_text_gt_int);
exception when duplicate_function then null;
end $$;
do $$ begin
    create operator < (leftarg = text, rightarg = integer, function = tsql_text_lt_int);
exception when duplicate_function then null;
end $$;
do $$ begin
    create operator >= (leftarg = text, rightarg = integer, function = tsql_text_ge_int);
exception when duplicate_function then null;
end $$;
do $$ begin
    create operator <= (leftarg = text, rightarg = integer, function = tsql_text_le_int);
exception when duplicate_function then null;
end $$;

-- Two texts are compared as SQL Server compares them: trailing blanks do not count, so a key
-- kept as ' ' (the tables' "none") is found by '' and the other way round.
create or replace function tsql_varchar_eq(varchar, varchar) returns boolean
    language sql immutable strict as 'select rtrim($1) = rtrim($2)';
create or replace function tsql_varchar_ne(varchar, varchar) returns boolean
    language sql immutable strict as 'select rtrim($1) <> rtrim($2)';
do $$ begin
    create operator = (leftarg = varchar, rightarg = varchar, function = tsql_varchar_eq);
exception when duplicate_function then null;
end $$;
do $$ begin
    create operator <> (leftarg = varchar, rightarg = varchar, function = tsql_varchar_ne);
exception when duplicate_function then null;
end $$;
-- The same between a column and a text expression (XLXSBJDYZZC_BJDID = isnull(:pBJDID, ' ')),
-- which PostgreSQL would otherwise compare as two texts, blanks counted.
create or replace function tsql_varchar_text_eq(varchar, text) returns boolean
    language sql immutable strict as 'select rtrim($1) = rtrim($2)';
create or replace function tsql_varchar_text_ne(varchar, text) returns boolean
    language sql immutable strict as 'select rtrim($1) <> rtrim($2)';
create or replace function tsql_text_varchar_eq(text, varchar) returns boolean
    language sql immutable strict as 'select rtrim($1) = rtrim($2)';
create or replace function tsql_text_varchar_ne(text, varchar) returns boolean
    language sql immutable strict as 'select rtrim($1) <> rtrim($2)';
do $$ begin
    create operator = (leftarg = varchar, rightarg = text, function = tsql_varchar_text_eq);
exception when duplicate_function then null;
end $$;
do $$ begin
    create operator <> (leftarg = varchar, rightarg = text, function = tsql_varchar_text_ne);
exception when duplicate_function then null;
end $$;
do $$ begin
    create operator = (leftarg = text, rightarg = varchar, function = tsql_text_varchar_eq);
exception when duplicate_function then null;
end $$;
do $$ begin
    create operator <> (leftarg = text, rightarg = varchar, function = tsql_text_varchar_ne);
exception when duplicate_function then null;
end $$;

-- NE(a, b) and GT(a, b): the comparisons "not equal" and "greater than" the code writes as
-- functions in its where clauses (NE(BJDMX_ZBSL,0), GT(KCHZ_KCSL - KCHZ_FPSL, 0)).
create or replace function ne(numeric, numeric) returns boolean
    language sql immutable as 'select $1 <> $2';
create or replace function gt(numeric, numeric) returns boolean
    language sql immutable as 'select $1 > $2';
