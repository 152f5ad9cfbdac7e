/*
 * Runs the current mission. Init loads the saved level and passes it to SetMission. SetMission
 * sets daytime, police and text, and places the player, the finish trigger and the camera. The
 * SphereCollider on this object is the finish zone. Entering or leaving it with the player or a
 * hijacked car sets correct_zone and toggles the guide arrow. A coroutine keeps the arrow pointing
 * at this object while the mission radius is non-zero. CompleteMission unlocks the next level and
 * saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class TaskController : MonoBehaviour
{
    public Transform  arrow;
    public  Transform player;
    public Cam myCamera;
    public static TaskController instance;
    /// <summary>
    /// True while the player is inside the finish zone, and always true for missions whose radius
    /// is 0.
    /// </summary>
    public bool correct_zone;

    public Transform[] positionStart;
    public Transform[] positionsFinish;
    public float[] radiuses;
    public DaytimeManager.Daytime[] daytimeInMissions;
    public FollowPlayer missionMark;
    /// <summary>
    /// ID is the mission index used to read radiuses in CrUpdateArrow and OnDrawGizmos.
    /// </summary>
    int ID, currentMission;

    Vector3 tmpVect3 = new Vector3();

    public void Init()
    {     
        DataContainer.Data.LoadPlayerData();
        currentMission = DataContainer.Data.LevelCurrent;
        SetMission(currentMission);
        if (positionsFinish != null && radiuses != null)
        {
            StartCoroutine(CrUpdateArrow());
        }
    }

    /// <summary>
    /// Moves the finish trigger, which also makes the arrow point to the new place.
    /// </summary>
    public void SetNewTarget(Transform target)
    {
        transform.position = target.position;
    }

    IEnumerator CrUpdateArrow()
    {
        // radiuses[ID] is checked every frame, so the loop ends once a zero-radius mission is set.
        while (radiuses[ID] !=  0)
        {
             arrow.LookAt(transform);
             tmpVect3 = arrow.eulerAngles;
             // Only the yaw comes from LookAt; the pitch is always forced to 60 degrees.
             tmpVect3.x = 60;
             arrow.eulerAngles = tmpVect3;
                yield return null;
        }
    }

    /// <summary>
    /// Police are enabled on levels 1–3, 5–7, 9, 10, 12, 14, 16 and 18. Every other level,
    /// including values beyond 20, runs without police.
    /// </summary>
    void ApplyPolice(int level)
    {
        switch (level)
        {
            case 1:
                Managers.Police.EnablePolice(level);
                break;
            case 2:
                Managers.Police.EnablePolice(level);
                break;
            case 3:
                Managers.Police.EnablePolice(level);
                break;
            case 4:
                break;
            case 5:
                Managers.Police.EnablePolice(level);
                break;
            case 6:
                Managers.Police.EnablePolice(level);
                break;
            case 7:
                Managers.Police.EnablePolice(level);
                break;
            case 8:
                break;
            case 9:
                Managers.Police.EnablePolice(level);
                break;
            case 10:
                Managers.Police.EnablePolice(level);
                break;
            case 11:
                break;
            case 12:
                Managers.Police.EnablePolice(level);
                break;
            case 13:
                break;
            case 14:
                Managers.Police.EnablePolice(level);
                break;
            case 15:
                break;
            case 16:
                Managers.Police.EnablePolice(level);
                break;
            case 17:
                break;
            case 18:
                Managers.Police.EnablePolice(level);
                break;
            case 19:
                break;
            case 20:
                break;
            default:
                break;
        }
    }
    public void SetMission(int id)
    {
        // daytimeInMissions is read at id-1, while every other array is read at id. For id 3,
        // daytime comes from index 2, and the finish from positionsFinish[3].
        Managers.Daytime.SetDaytime(daytimeInMissions[id-1]);
        Managers.Text.ShowTextmission(id);
        ApplyPolice(id);
        missionMark.player = positionsFinish[id].transform;
        ID = id;
        // A radius of 0 means the mission has no finish zone: the trigger is disabled, and the
        // player counts as inside from the start.
        if (radiuses[id] == 0)
        {
            GetComponent<SphereCollider>().enabled = false;
            correct_zone = true;
            
            if (arrow != null){
                arrow.gameObject.SetActive(false);
            }
        }
        else
        {

            if (positionStart[id] != null)
            {
                Managers.Player.player.transform.position = positionStart[id].position;
            }
            if (positionsFinish[id] != null)
            {
                transform.position = positionsFinish[id].position;
            }
            GetComponent<SphereCollider>().enabled = true;
            arrow.gameObject.SetActive(true);
            GetComponent<SphereCollider>().radius = radiuses[id];
            Debug.Log("Radius of Task Controller:" +  radiuses[id].ToString());
            correct_zone = false;
        }

        // The start position is applied again here with rotation, so it also happens in the
        // zero-radius branch.
        if (positionStart[id] != null)
        {
            Managers.Player.player.transform.position = positionStart[id].position;
            Managers.Player.player.transform.rotation = positionStart[id].rotation;
        }
        // Snaps the camera to its target at once.
        myCamera.transform.localPosition = myCamera.target.transform.position;
        myCamera.transform.localEulerAngles = myCamera.target.transform.rotation.eulerAngles;
    }

    public void CompleteMission()
    {
        Messenger.Broadcast("MISSION_COMPLETED");        
        Managers.Interface.WinScreen();
        // Unlocks a level only when the highest unlocked one was just played and is below 20. With
        // LevelMax 5, finishing level 5 makes it 6, while finishing level 3 leaves it at 5.
        if(DataContainer.Data.LevelMax == DataContainer.Data.LevelCurrent && 
            DataContainer.Data.LevelMax < 20)
        {
            DataContainer.Data.LevelMax++;
        }
        DataContainer.Data.SavePlayerData();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player") || col.CompareTag("HijackedCar"))
        {
            correct_zone = true;
            arrow.gameObject.SetActive(false);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player") || col.CompareTag("HijackedCar"))
        {
            correct_zone = false;
            arrow.gameObject.SetActive(true);
        }
    }
    void OnDrawGizmos()
    {
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        // Draws the finish zone as a translucent red sphere, sized by the current mission's
        // radius.
        Gizmos.DrawSphere(transform.position, radiuses[ID]);
    }

}
