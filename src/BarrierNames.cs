//barrier kinds; the names are also the guides' PlayerPrefs keys
public enum BarrierNames
{
	Barrier_Sort,
	Barrier_Dog,
	Barrier_Police,
	Barrier_Cars,
	Barrier_Granny,
	Barrier_Left,
	Barrier_Right,
	Barrier_Candy,
	Barrier_Fish,
	Barrier_Teddy
}
