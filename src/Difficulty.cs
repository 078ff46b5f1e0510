/*
 * Three difficulty levels, Easy, Medium and Hard, backed by int values 0 to 2.
 */
using UnityEngine.Serialization;

public enum Difficulty : int
{
    Easy,
    Medium, 
    Hard
}
