/// <summary>
/// Members map to integers by position, so inserting or reordering members shifts every value
/// already stored or serialized in scenes.
/// </summary>
public enum SpawnObjects //this is the list of every kind of spawn object
{
    nothing,    //spawn nothing
    enemy,      //bandits
	civilian,   //innocent civilians
	banker,     //wealthy innocent civilians (they drop big bags of money but cannot be killed)
	trap,       //bear trap
	loot,       //small bag of money
	animal,     //coyote or bull
	box,        //box grabbable - should be the first grabbable object in the list
	cactus,     //cactus
	goldNugget, //gold nugget
	goldChest,  //gold chest
	piano,      //piano
	rock,       //rock	
	toilet,     //toilet
	tnt,        //explosive crate
	well,       //well
	pumpkin,    //pumpkin - same as box
	gravestone, //gravestone
	deadTree    //deadTree
}
