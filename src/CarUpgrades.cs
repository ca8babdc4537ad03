/// <summary>
/// A car's price and its catalog of upgrade values and prices, one entry per level.
/// </summary>
public class CarUpgrades
{
	public int price;
	public float[] speed_values;
	public float[] power_values;
	public float[] offroad_values;
	public int[] updrage_prices;
}
