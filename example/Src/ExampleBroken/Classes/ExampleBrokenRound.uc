/** Like ExampleRound, but Start is never closed. */
class ExampleBrokenRound extends ExampleRound;

function Start()
{
	super.Start();
	if (Score != None)
	{
		Score.AddBonus(1);
	}

function Finish()
{
	super.Finish();
}
