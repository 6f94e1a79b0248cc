/// <summary>
/// Extra behaviour of a special traffic car when it is placed, hit and blown up.
/// </summary>
public interface ISpecialNPCEvent
{
    void Init();
    void OnHit();
    void OnExplode();
}
