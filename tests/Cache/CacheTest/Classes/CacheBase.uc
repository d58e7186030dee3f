/** A base class for the symbol cache test. */
class CacheBase extends Object
	abstract;

const MAX_COUNT = 8;

enum ECacheMode
{
	CM_Off,
	CM_On
};

struct CacheEntry
{
	var int Count;
	var string Label;
};

/** How fast it goes. */
var float Speed;
var array<CacheEntry> Entries;
var private int SecretCode;

/** Adds an entry. */
function int AddEntry(string Label, optional int Count)
{
	local CacheEntry Entry;

	Entry.Label = Label;
	Entry.Count = Count;
	return Entries.AddItem(Entry);
}

state Idle
{
	event BeginState(name PreviousStateName);
}
