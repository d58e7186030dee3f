/** One round of the example game. */
class ExampleRound extends Object;

var ExampleScore Score;
var bool bFinished;

function Start()
{
	Score = new class'ExampleScore';
	bFinished = false;
}

function Finish()
{
	bFinished = true;
}
