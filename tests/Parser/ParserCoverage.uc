/**
 * Parser test data: one class that uses every rule of the UnrealScript grammar.
 * Broken/ParserCoverage.uc is the same class with one syntax error.
 */
class ParserCoverage extends Actor within Object
	native
	abstract
	config(Game)
	hidecategories(Movement, Collision)
	dependson(Object)
	placeable;

const MAX_ITEMS = 16;
const NEGATIVE = -2.5;
const GREETING = "Hello";
const DEFAULT_NAME = 'None';

enum EMode
{
	MODE_Off,
	MODE_On,
	MODE_Auto
};

struct native transient ItemInfo extends Object
{
	var() int Count;
	var string Label;
	var float Weights[4];
	var array<name> Tags;

	structcpptext
	{
		FItemInfo() : Count(0) {}
	}

	structdefaultproperties
	{
		Count=1
		Label="Item"
	}
};

var int Counter;
var() config float Speed, MaxSpeed;
var(Display) localized string Title;
var private{private} transient int Secret;
var protected{protected} const int Limit;
var editconst array<int> Values;
var array<class<Actor> > ActorClasses;
var class<Object> ObjectClass;
var EMode Mode;
var ItemInfo Items[MAX_ITEMS];
var delegate<OnDone> DoneHandler;
var enum ELocal { LOCAL_A, LOCAL_B } LocalEnum;
var struct InlineInfo { var int A; } Inline;
var name Tag;
var byte Flags;
var bool bEnabled;
var Object Target;

replication
{
	if (bNetDirty && Role == ROLE_Authority)
		Counter, Mode;
	reliable if (Role < ROLE_Authority)
		ServerReset;
}

cpptext
{
	void NativeTick(FLOAT DeltaTime);
}

delegate OnDone(int Result);

native(123) static final function int NativeCount(optional int Start);
native static final operator(16) float ** (float A, float B);
static final preoperator bool ! (EMode M) { return M == MODE_Off; }
static final postoperator int ++ (out int A) { A += 1; return A; }

simulated event PostBeginPlay()
{
	super.PostBeginPlay();
}

final protected function bool Compare(coerce string A, optional out string B, const int C)
{
	return A ~= B && C != 0;
}

private function ServerReset();
native(200) latent final function Wait(float Seconds);
native final iterator function AllThings(class<Object> C, out Object O);
singular function Once();
reliable server function ServerFire(int Mode);
unreliable client function ClientFire(int Mode);
function int Total() const { return Counter; }

exec function Operators()
{
	local int I, J, K[3];
	local float F;
	local bool B;
	local string S;
	local vector V;

	I = 1 + 2 * 3 - 4 / 2 % 3;
	F = 2.0 ** 3 + -F;
	I = (I << 2) >> 1 >>> 1;
	B = I < 2 || I <= 3 && I > 4 ^^ I >= 5;
	B = I == J || I != J || !B;
	I = I & J | I ^ ~J;
	S = "A" $ "B" @ "C";
	S $= "D";
	S @= "E";
	I += 1; I -= 1; I *= 2; I /= 2;
	I++; I--; ++I; --I;
	V = V dot V * (V cross V);
	V = V clockwisefrom V;
	F = B ? 1.0 : 0.5;
	K[0] = K[1] + K[I - 1];
	I = int(F) + int(B);
	F = float(I);
	S = string(Mode);
	Tag = name(S);
	B = bool(I);
	I = byte(F);
}

function Casts(Actor A)
{
	local Pawn P;
	local class<Pawn> PC;

	P = Pawn(A);
	PC = class<Pawn>(ObjectClass);
	PC = class'Pawn';
	Mode = EMode(1);
	Target = Texture2D'EngineResources.DefaultTexture';
	Target = new(self) class'Object';
	Target = new class'Object';
	I = enum'EMode'.EnumCount;
	I = P.default.Health + P.static.GetValue() + class'Pawn'.const.MAX;
	P.Controller.Pawn.SetLocation(vect(0, 0, 0));
	Compare("A", , 1);
	Values.AddItem(1);
	Values.Length = 0;
}

function Statements(int N)
{
	local int I;
	local ParserCoverage Other;

	;
	if (N > 0)
		I = 1;
	else if (N < 0)
	{
		I = -1;
	}
	else
		I = 0;

	for (I = 0; I < N; I++)
	{
		if (I == 2)
			continue;
		if (I == 5)
			break;
	}
	for (;;)
		break;

	foreach AllActors(class'ParserCoverage', Other)
		Other.Counter++;

	while (I > 0)
		I--;

	do
	{
		I++;
	} until (I >= N);

	switch (N)
	{
	case 0:
	case 1:
		I = 1;
		break;
	case MAX_ITEMS:
		break;
	default:
		I = 2;
	}

	assert(I >= 0);
	goto Done;
Done:
	return;
}

auto simulated state Idle extends Base
{
	ignores Touch, Bump;

	event Tick(float DeltaTime)
	{
		Global.Tick(DeltaTime);
	}

Begin:
	Sleep(1.0);
	goto 'Begin';
Loop:
	goto('Loop');
}

state Base
{
	function Reset() {}
}

defaultproperties
{
	Counter=3
	Speed=1.5
	Title="Coverage"
	Mode=MODE_Auto
	Values(0)=1
	Values(1)=2
	Values.Add(3)
	Items(0)=(Count=2,Label="First",Tags=("A","B"))
	Tags=()
	bEnabled=true
	Target=None
	ObjectClass=class'Object'
	Begin Object Class=Object Name=SubObject
		Counter=1
	End Object
	Target=SubObject
}
