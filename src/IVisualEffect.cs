/// <summary>
/// A typed effect object that can be shown or forcibly hidden.
/// </summary>
public interface IVisualEffect : IHexMB
{
    EffectType Type { get; }
    
    void Show();

    void ForceHide();
}
