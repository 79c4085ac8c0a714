/// <summary>
/// One entry of PropsConfig.xml: what each of the five levels gives and costs.
/// </summary>
public class Prop
{
	public string Name;
	public int[] Time;
	public int[] Price;
	public string[] Info;
}
