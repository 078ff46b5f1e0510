/*
 * Declares an empty class with no fields or methods, so it holds no settings.
 */
using UnityEngine;

public class AISettings
{
}
