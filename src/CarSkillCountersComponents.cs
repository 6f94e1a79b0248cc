// PlayerCarInfo and PlayerSpecialCarData import this namespace but use nothing from it; it only
// has to exist.
namespace CarSkillCountersComponents
{
}
