/*
 * Picks the nearest of three waypoint routes for an AI when the action starts and records its name
 * under "Way" in the AI's working memory. Sets Point1 to Point6 are looked up, and the AI body's
 * distance to each set's first waypoint is measured. EnemyFire.count then limits the choice: 1
 * means the odd-numbered sets and 2 means the even-numbered ones. With any other count nothing is
 * written, so "Way" keeps its earlier value.
 */
using RAIN.Action;
using RAIN.Core;
using RAIN.Navigation.NavMesh;
using RAIN.Navigation.Waypoints;
using UnityEngine;


[RAINAction()]
public class ChooseWayPoint : RAINAction
{
    int rand;

    /// <summary>
    /// Holds the set whose name was last written to "Way", and is assigned only when
    /// EnemyFire.count is 1 or 2.
    /// </summary>
    WaypointSet way;

    WaypointSet way1;
    WaypointSet way2;
    WaypointSet way3;
    WaypointSet way4;
    WaypointSet way5;
    WaypointSet way6;


    float dist1;
    float dist2;
    float dist3;
    float dist4;
    float dist5;
    float dist6;

    public ChooseWayPoint()
    {
    }

    public override void Start(AI ai)
    {
        way1 = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Point1");
        way2 = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Point2");
        way3 = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Point3");
        way4 = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Point4");
        way5 = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Point5");
        way6 = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Point6");


        // Each named set must exist and hold at least one waypoint, because only its first
        // waypoint is read. Distances are straight lines, not path lengths.
        dist1 = Vector3.Distance(ai.Body.transform.position, way1.Waypoints[0].position);
        dist2 = Vector3.Distance(ai.Body.transform.position, way2.Waypoints[0].position);

        dist3 = Vector3.Distance(ai.Body.transform.position, way3.Waypoints[0].position);
        dist4 = Vector3.Distance(ai.Body.transform.position, way4.Waypoints[0].position);

        dist5 = Vector3.Distance(ai.Body.transform.position, way5.Waypoints[0].position);
        dist6 = Vector3.Distance(ai.Body.transform.position, way6.Waypoints[0].position);


        if (EnemyFire.count == 1)
        {
            // The three checks are separate ifs, so on a tie the later one wins. With dist1 =
            // dist3 = 2 and dist5 = 7, the first two checks both match and "Point3" overwrites
            // "Point1".
            if (Mathf.Min(dist1, dist3, dist5) == dist1)
            {
                ai.WorkingMemory.SetItem<string>("Way", "Point1");
                way = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Point1");
            }
            if (Mathf.Min(dist1, dist3, dist5) == dist3)
            {
                ai.WorkingMemory.SetItem<string>("Way", "Point3");
                way = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Point3");
            }
            if (Mathf.Min(dist1, dist3, dist5) == dist5)
            {
                ai.WorkingMemory.SetItem<string>("Way", "Point5");
                way = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Point5");
            }

        }


        // This makes the same choice among the even-numbered sets. For example, dist2 = 9, dist4 =
        // 3 and dist6 = 5 give "Point4".
        if (EnemyFire.count == 2)
        {
            if (Mathf.Min(dist2, dist4, dist6) == dist2)
            {
                ai.WorkingMemory.SetItem<string>("Way", "Point2");
                way = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Point2");
            }
            if (Mathf.Min(dist2, dist4, dist6) == dist4)
            {
                ai.WorkingMemory.SetItem<string>("Way", "Point4");
                way = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Point4");
            }
            if (Mathf.Min(dist2, dist4, dist6) == dist6)
            {
                ai.WorkingMemory.SetItem<string>("Way", "Point6");
                way = RAIN.Navigation.NavigationManager.Instance.GetWaypointSet("Point6");
            }

        }




        base.Start(ai);
    }

    public override void Stop(AI ai)
    {

        base.Stop(ai);
    }


}
