/**
 * Parser test data: half-typed code, as the editor parses it while it is being written.
 * The parse reports an error on each line marked BROKEN and carries on.
 */
class HalfTyped extends Object;

var enum EHalf { HALF_A,< HALF_B } HalfEnum; // BROKEN
var int Counter;

function Expressions(bool B)
{
	local float F;
	F = B ? 1.0; // BROKEN
	F = B ? 1.0 + 2.0; // BROKEN
	F = 1.0 : 2.0; // BROKEN
}

function Unclosed()
{
	Counter = 1;

function Next() // BROKEN
{
	Counter = 2;
}

function Last()
{
	Counter = 3;
}

var struct { var int A; } HalfStruct; // BROKEN
