/// <summary>
/// Marks the component that shows a unit's count and morale labels.
/// </summary>
public interface IUnitUIAnimator
{
}
