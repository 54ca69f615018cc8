/*
 * Contract pairing a Start method with an event that delivers ReadyForPositioningAndSizingArgs to
 * subscribers.
 */
using System;

internal interface IWindowPlacementAction
{
    void Start();

    event EventHandler<ReadyForPositioningAndSizingArgs> ReadyForPositioningAndSizing;
}
