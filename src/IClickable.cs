/// <summary>
/// Shared input contract: enable or disable, click, highlight (optionally forced), unhighlight and
/// reset.
/// </summary>
public interface IClickable
{
    void Switch(bool enabled);
    
    void Click();
    
    void Highlight(bool force = false);

    void UnHighlight();
    
    void ResetState();
    
}
