/// <summary>
/// Game events counted through TallyEvents for achievements, quests and combos.
/// </summary>
public enum Tally
{
    GameStart,
    EndGame,
    EndDistance,
    EndScore,
    Score,
    NoDamageScore,
    Combo,
    CarHit,
    PickUp,
    FireRocket,
    CrushTable,
    CrushTree,
    CrushStreetlight,
    CrushBillBoard,
    BlastNPC,
    BlastBus,
    BlastNPC_Black,
    BlastNPC_Brown,
    BlastNPC_Blue,
    BlastNPC_Purple,
    BlastNPC_Red,
    BlastNPC_Yellow,
    BlastNPC_White
}
