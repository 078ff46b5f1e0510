/*
 * Goal states in order: Uncompleted, two showing states, then Completed.
 */
namespace Rendania.Model.Direction
{
    public enum GoalStage : int
    {
        Uncompleted,
        ShowingProgress,
        ShowingCompletion,
        Completed
    }
}
