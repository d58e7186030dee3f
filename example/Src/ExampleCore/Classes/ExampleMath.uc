/** Small helpers on numbers. */
class ExampleMath extends Object
	abstract;

static function int Clamp(int Value, int Low, int High)
{
	if (Value < Low)
	{
		return Low;
	}
	if (Value > High)
	{
		return High;
	}
	return Value;
}
