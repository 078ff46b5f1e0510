/*
 * Scene component that stores a serialized faction and maps the four colored factions to colors
 * read from the controller's settings.
 */
using Rendania;
using Rendania.Services;
using UnityEngine;

public class FactionMember : HexMB, IFactionMember
{
    [SerializeField] private Faction faction;
    public Faction Faction { get => faction; set => faction = value; }

    public virtual void DisplayFaction() { }

    /// <summary>
    /// Uses the faction passed in, not the stored field of the same name; any other faction, such
    /// as Neutral, throws NotImplementedException.
    /// </summary>
    public Color FactionColor(Faction faction) =>
        faction switch
        {
            Faction.Red => Controller.Settings.RedFactionColor,
            Faction.Green => Controller.Settings.GreenFactionColor,
            Faction.Blue => Controller.Settings.BlueFactionColor,
            Faction.Magenta => Controller.Settings.MagnetaFactionColor,
            _ => throw new System.NotImplementedException("No color implemented for: " + faction),
        };
}
