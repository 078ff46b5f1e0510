/*
 * Camera control contract. Zoom calls report completion through an onComplete callback, and the
 * interface also inherits the IHexMB members.
 */
using System;
using UnityEngine;

public interface ICameraManager : IHexMB
{
    void ZoomOut(Action onComplete);

    void ZoomIn(Faction starting, Action onComplete);
    
    void ZoomIn(Vector3 position, Action onComplete);

    void SaveLastPositionFor(Faction faction);

    void ResetState();

    void ForceStop();
}
