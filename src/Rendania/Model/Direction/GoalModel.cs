namespace Rendania.Model.Direction
{
    /// <summary>
    /// One goal line of the goals popup.
    /// </summary>
    [System.Serializable]
    public class GoalModel
    {
        public string text;
        public GoalStage stage;
    }
}
