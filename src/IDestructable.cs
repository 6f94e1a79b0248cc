/// <summary>
/// Something the car breaks through: how much it slows and damages the car, and breaking it.
/// </summary>
public interface IDestructable
{
    float GetSlowDownPersent();
    float GetDamage();
    void Destruct(bool byPlayer);
}
