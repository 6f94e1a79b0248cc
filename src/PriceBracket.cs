/// <summary>
/// Price group of a car. A value is the rarity index into GarageCarData.priceBrackets and the rarity
/// groups: 0 to 3 for common cars, 4 for achievement cars.
/// </summary>
public enum PriceBracket
{
    Price_0,
    Price_1,
    Price_2,
    Price_3,
    Price_4_Achievement
}
