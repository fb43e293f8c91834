-- scon.mdb: one row per lesson that belongs to a pair to be taught in back-to-back periods.
create table sco (
	sno integer, -- zero-based position in the subject's lesson list of that term
	sna text,    -- subject
	shak text,   -- term, '1' or '2'
	sda text,    -- unit
	scs text,    -- lesson within the unit
	ssub text    -- sub-title
);
