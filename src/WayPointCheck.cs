/*
 * Looks up the waypoint set named Point1 into a field when the action starts, and writes nothing
 * to the AI's working memory.
 */
using RAIN.Action;
using RAIN.Core;
using RAIN.Navigation.NavMesh;
using RAIN.Navigation.Waypoints;
using UnityEngine;


[RAINAction()]
public class WayPointCheck : RAINAction
{

    WaypointSet way;
    public WayPointCheck()
    {
    }

    public override void Start(AI ai)
    {
        way = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Point1");

        base.Start(ai);
    }

    public override void Stop(AI ai)
    {

        base.Stop(ai);
    }


}
