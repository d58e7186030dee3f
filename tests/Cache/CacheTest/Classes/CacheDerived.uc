class CacheDerived extends CacheBase;

var ECacheMode Mode;

function Reset()
{
	self.Speed = 0;
}

state Busy extends Idle
{
	function Reset();
}
