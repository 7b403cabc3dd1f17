/*
 * Chooses whichever route, Way1 or Way2, has its first waypoint nearer to the AI body when the
 * action starts, and stores that name under "path" in working memory. Execute then reports success
 * at once.
 */
using RAIN.Action;
using RAIN.Core;
using RAIN.Navigation.NavMesh;
using RAIN.Navigation.Waypoints;
using UnityEngine;


[RAINAction()]
public class ChooseWayPointPatroling : RAINAction
{
    WaypointSet way1;
    WaypointSet way2;

    float dist1;
    float dist2;


    public ChooseWayPointPatroling()
    {
    }

    public override void Start(AI ai)
    {
        way1 = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Way1");
        way2 = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Way2");

        dist1 = Vector3.Distance(ai.Body.transform.position, way1.Waypoints[0].position);
        dist2 = Vector3.Distance(ai.Body.transform.position, way2.Waypoints[0].position);


        if (Mathf.Min(dist1, dist2) == dist1)
        {
            ai.WorkingMemory.SetItem<string>("path", "Way1");
        }
        // When the distances are equal, both checks match and "Way2" is written last, so it wins.
        if (Mathf.Min(dist1, dist2) == dist2)
        {
            ai.WorkingMemory.SetItem<string>("path", "Way2");
        }


        base.Start(ai);
    }

    public override RAINAction.ActionResult Execute(AI ai)
    {
        return ActionResult.SUCCESS;
    }

    public override void Stop(AI ai)
    {

        base.Stop(ai);
    }


}
