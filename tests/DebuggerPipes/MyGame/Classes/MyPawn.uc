class MyPawn extends MyActor;

var int Health;
var float Speed;

function TakeHit(int Damage)
{
    local int Left;
    local bool bDead;

    Left = Health - Damage;
    bDead = Left <= 0;
    Health = Left;
}
