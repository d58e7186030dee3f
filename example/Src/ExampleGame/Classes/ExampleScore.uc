/** Keeps a player's score between zero and a maximum. */
class ExampleScore extends ExampleCounter;

var int Bonus;

function AddBonus(int Amount)
{
	Bonus = class'ExampleMath'.static.Clamp(Bonus + Amount, 0, Limit);
}

defaultproperties
{
	Limit=100
}
