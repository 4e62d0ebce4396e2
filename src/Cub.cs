/*
 * Fills a shared list with the named area object and every Transform under it and hands that list
 * to this object's behaviour tree as WalkArea. Entering an Area-tagged trigger whose name contains
 * Cub switches the area and rebuilds the list. From level 7 on, the object destroys itself.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;

//Controls AI for the Cubs

public class Cub : MonoBehaviour
{
    public string WalkAreaName;
    public SharedGameObjectList AreaList;

    // Use this for initialization
    private void Start()
    {
        // Clearing first means a rebuild triggered by OnTriggerEnter replaces the old points
        // instead of appending to them.
        AreaList.Value.Clear();

        if (WalkAreaName != string.Empty)
        {
            // GetComponentsInChildren also returns the area object's own Transform, so the parent
            // itself is one of the walk points.
            foreach (Transform R in GameObject.Find(WalkAreaName).transform.GetComponentsInChildren<Transform>())
            {
                AreaList.Value.Add(R.gameObject);
            }

            transform.GetComponent<BehaviorTree>().SetVariable("WalkArea", AreaList);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (UserPrefs.CurrentLevel >= 7)
        {
            Destroy(gameObject);
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Area" && other.gameObject.name.Contains("Cub"))
        {
            WalkAreaName = other.gameObject.name;

            Start();
        }
    }
}
