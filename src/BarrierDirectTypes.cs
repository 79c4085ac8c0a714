//how a barrier is passed, which picks the guide to show
public enum BarrierDirectTypes
{
	Jump,
	Glide,
	Wave
}
