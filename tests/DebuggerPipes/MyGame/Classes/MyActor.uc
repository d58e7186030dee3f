class MyActor extends Object;

var bool bHidden;

event Tick(float DeltaTime)
{
    // nothing but a line to stop on
    bHidden = !bHidden;
}
