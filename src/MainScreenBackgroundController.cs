/*
 * Animates the main screen background by spawning a tank from the t3_korpus prefab under this
 * object every six seconds and keeping only the newest few. Awake loads the prefab and the
 * MainAnimation sprites, and LateUpdate spawns tanks into the shared objects list and trims it.
 * Show adds a tank whose animation starts partway into its clip, and OnDestroy destroys whatever
 * the list still holds.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class MainScreenBackgroundController : MonoBehaviour
{
    private const float TIME_BEETWEEN_ANIMATIONS = 6f;
    private float lastAnimationStartTime;

    private List<GameObject> objects;

    private GameObject tankPrefab;

    private Dictionary<string, Sprite> sprites;

    void Awake()
    {
        sprites = new Dictionary<string, Sprite>();
        tankPrefab = Resources.Load<GameObject>("Prefabs/t3_korpus");
        objects = new List<GameObject>();

        Sprite[] images = Resources.LoadAll<Sprite>("Images/MainAnimation");

        foreach (Sprite image in images)
        {
            sprites[image.name] = image;
        }
    }

    // Use this for initialization
    void Start()
    {
        // float.MinValue makes the first delta huge (Time.time minus about -3.4e38), so the first
        // LateUpdate spawns a tank at once.
        lastAnimationStartTime = float.MinValue;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        float delta = Time.time - lastAnimationStartTime;

        if (delta > TIME_BEETWEEN_ANIMATIONS)
        {
            lastAnimationStartTime = Time.time;

            GameObject tank = Instantiate(tankPrefab, new Vector3(200, 200), transform.rotation);
            tank.transform.SetParent(transform, false);

            objects.Add(tank);
        }

        // This check runs after the spawn, so when a fourth tank is added the oldest is destroyed
        // and at most three remain.
        if (objects.Count >= 4)
        {
            Destroy(objects[0]);
            objects.RemoveAt(0);
        }
    }

    public void Show()
    {
        GameObject tank = Instantiate(tankPrefab, Vector3.zero, transform.rotation);
        tank.GetComponent<Animation>()["t3_korpus@go"].time = 6;
        tank.transform.SetParent(transform);
        objects.Add(tank);
    }

    void OnDestroy()
    {
        foreach (GameObject obj in objects)
        {
            Destroy(obj);
        }
    }
}
