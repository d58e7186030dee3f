class Defines extends Object;

`define DEBUG 1
var int Slots[`MaxPlayers];
`if(`DEBUG)
var int DebugLevel;
`else
var int ReleaseLevel;
`endif
