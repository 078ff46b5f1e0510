/*
 * Draws a tile's faction border with six edge sprites: an edge turns on where the neighbour in
 * that direction belongs to another faction and off where it belongs to the same one. A tile with
 * fewer than six neighbours is on the map edge, so the edges without a neighbour are found once,
 * cached and switched on. Neutral tiles show no border, and visible edges take the faction's
 * colour.
 */
using System.Collections.Generic;
using UnityEngine;

public class FieldBorder : FactionMember
{
    public SpriteRenderer up;
    public SpriteRenderer upRight;
    public SpriteRenderer downRight;
    public SpriteRenderer down;
    public SpriteRenderer downLeft;
    public SpriteRenderer upLeft;

    private List<SpriteRenderer> outsideBorders;
    private List<IField> nearbyFields;

    public override void DisplayFaction()
    {
        if(nearbyFields == null)
            nearbyFields = GetComponent<IField>().nearbyFields;

        foreach(IField neighbour in nearbyFields)
        {
            SwitchBorder(neighbour, neighbour.FactionMember.Faction != Faction);
        }

        if(nearbyFields.Count < 6)
            SetOutSideBorder(nearbyFields);
    }

    private void SwitchBorder(IField field, bool enabled)
    {
        // Only the direction to the neighbour matters: exactly up or down picks a vertical edge,
        // and otherwise the sign of y and then the sign of x pick one of the four diagonal edges.
        Vector2 direction = (field.Transform.position - transform.position).normalized;

        if(direction == Vector2.up)
        {
            Switch(up, enabled);
        }
        else if(direction == Vector2.down)
        {
            Switch(down, enabled);
        }
        else if(direction.y > 0)
        {
            if(direction.x > 0)
                Switch(upRight, enabled);
            else
                Switch(upLeft, enabled);
        }
        else if(direction.x > 0)
        {
            Switch(downRight, enabled);
        }
        else
        {
            Switch(downLeft, enabled);
        }
    }

    private void SetOutSideBorder(List<IField> nearbyFields)
    {
        if(outsideBorders == null)
            FindOutsideBorders(nearbyFields);

        foreach(var border in outsideBorders)
        {
            Switch(border, true);
        }
    }

    private void FindOutsideBorders(List<IField> nearbyFields)
    {
        // Starts with all six edges and removes each one that has a neighbour, using the same
        // direction test as SwitchBorder.
        outsideBorders = new List<SpriteRenderer> { up, upRight, upLeft, down, downRight, downLeft };

        foreach(IField neighbour in nearbyFields)
        {
            Vector2 direction = (neighbour.Transform.position - transform.position).normalized;

            if(direction == Vector2.up)
                outsideBorders.Remove(up);
            else if(direction == Vector2.down)
                outsideBorders.Remove(down);
            else if(direction.y > 0)
            {
                if(direction.x > 0)
                    outsideBorders.Remove(upRight);
                else
                    outsideBorders.Remove(upLeft);
            }
            else if(direction.x > 0)
                outsideBorders.Remove(downRight);
            else
                outsideBorders.Remove(downLeft);
        }
    }

    private void Switch(SpriteRenderer sprite, bool enabled)
    {
        // A Neutral faction forces every edge off, whatever state was requested.
        enabled = enabled && Faction != Faction.Neutral;
        sprite.gameObject.SetActive(enabled);

        if(enabled)
            sprite.color = FactionColor(Faction);
    }
}
