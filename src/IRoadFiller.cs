/// <summary>
/// Places traffic along a road as the road grows.
/// </summary>
public interface IRoadFiller
{
    void Init(Road3d road, bool isGameStarted);
    void ExtendRoad(int roadIndex);
    void SetGameStart();
}
