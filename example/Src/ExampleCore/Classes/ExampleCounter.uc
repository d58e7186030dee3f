/** Counts up to a limit. */
class ExampleCounter extends Object;

var int Count;
var int Limit;

function bool Increment()
{
	if (Count < Limit)
	{
		Count++;
		return true;
	}
	return false;
}

defaultproperties
{
	Limit=10
}
