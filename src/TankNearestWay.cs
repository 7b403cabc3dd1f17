/*
 * Stores under "path" the name of the tank route whose first waypoint lies nearest the AI body.
 * Routes tank1 and tank2 are always compared. When the loaded level is named "Level-05", routes
 * Tank1 and Tank2 also join the comparison, and their names differ from the first two only in
 * capitalisation. The choice is made in Start, and Execute succeeds immediately.
 */
using RAIN.Action;
using RAIN.Core;
using RAIN.Navigation.NavMesh;
using RAIN.Navigation.Waypoints;
using UnityEngine;

[RAINAction()]
public class TankNearestWay : RAINAction
{
    WaypointSet way1;
    WaypointSet way2;
    WaypointSet way3;
    WaypointSet way4;

    float dist1;
    float dist2;
    float dist3;
    float dist4;


    public TankNearestWay()
    {
    }

    public override void Start(AI ai)
    {
        way1 = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("tank1");
        way2 = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("tank2");


        dist1 = Vector3.Distance(ai.Body.transform.position, way1.Waypoints[0].position);
        dist2 = Vector3.Distance(ai.Body.transform.position, way2.Waypoints[0].position);


        // dist3 and dist4 are computed only here, so in other levels they keep values from an
        // earlier start and are ignored.
        if (Application.loadedLevelName == "Level-05")
        {
            way3 = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Tank1");
            way4 = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Tank2");

            dist3 = Vector3.Distance(ai.Body.transform.position, way3.Waypoints[0].position);
            dist4 = Vector3.Distance(ai.Body.transform.position, way4.Waypoints[0].position);


            // Later checks overwrite earlier ones on ties. For dist1 = 5, dist2 = 8, dist3 = 3 and
            // dist4 = 6, only the third check matches and "Tank1" is written.
            if (Mathf.Min(dist1, dist2, dist3, dist4) == dist1)
            {
                ai.WorkingMemory.SetItem<string>("path", "tank1");
            }
            if (Mathf.Min(dist1, dist2, dist3, dist4) == dist2)
            {
                ai.WorkingMemory.SetItem<string>("path", "tank2");
            }
            if (Mathf.Min(dist1, dist2, dist3, dist4) == dist3)
            {
                ai.WorkingMemory.SetItem<string>("path", "Tank1");
            }
            if (Mathf.Min(dist1, dist2, dist3, dist4) == dist4)
            {
                ai.WorkingMemory.SetItem<string>("path", "Tank2");
            }

        }

        // This test is the complement of the Level-05 test, so exactly one of the two blocks runs.
        if (Application.loadedLevelName != "Level-05")
        {
            if (Mathf.Min(dist1, dist2) == dist1)
            {
                ai.WorkingMemory.SetItem<string>("path", "tank1");
            }
            if (Mathf.Min(dist1, dist2) == dist2)
            {
                ai.WorkingMemory.SetItem<string>("path", "tank2");
            }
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
