/*
 * Start resets the flags and timer values and loads the bullet and muzzle prefabs from a Resources
 * folder. AttackToggle only sets isAttack, and Update checks whether time is running but does
 * nothing more.
 */
using UnityEngine;

public class Attacking: MonoBehaviour
{
    public bool isAttack;
    GameObject muzzle;
    GameObject Soldier;
    GameObject bullet;
    public bool isBullet;
    public float attackTimer;
    public float creater;
    public AudioClip Shoot;

    void Start()
    {
        attackTimer = 3f;
        creater = 60;
        isAttack = false;
        isBullet = false;
        // Resources.Load returns null when no asset exists at this path.
        bullet = (GameObject)Resources.Load("_prefabs/bullet", typeof(GameObject));
        muzzle = (GameObject)Resources.Load("_prefabs/Muzzle", typeof(GameObject));
    }

    void Update()
    {
        if (Time.timeScale != 0)
        {
        }
    }

    public void AttackToggle()
    {

        isAttack = true;
    }

}
