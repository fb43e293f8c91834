-- year_table.mdb: the year's lessons, and the first lesson (ano) of term 2.
create table year_table (
	ano integer,  -- order
	adate text,   -- date
	aday text,    -- weekday
	achasi text,  -- period
	asubj text,   -- subject
	ailsu text    -- '1' or '5' count
);
create table time_table (
	st2 integer
);
