/*
 * Plays a looping tank-assembly effect. Play loads the tank prefab from Resources, then StartBuild
 * spawns a first instance at the origin. After that, LateUpdate spawns a new instance at (200,
 * 200) every six seconds and destroys the oldest once four exist. Pause drops the prefab and
 * destroys every instance, which stops spawning until Play loads the prefab again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssemblyOfTanks: MonoBehaviour {
    // Время между анимациями
    private const float TimeBeetweenAnimations = 6f;

    private float _lastAnimationStartTime;

    private GameObject _tankPrefab;

    private readonly List<GameObject> _objects = new List<GameObject>();

    void Start() {
        // Starting at float.MinValue makes the first elapsed time huge, so the first LateUpdate
        // after loading spawns at once.
        _lastAnimationStartTime = float.MinValue;
    }

    public IEnumerator ResourceLoad() {
        // Skips loading when the prefab is already held, so repeated Play calls only trigger
        // StartBuild.
        if (_tankPrefab != null) {
            yield break;
        }

        string path = Documents.ComponentUrl(string.Format("{0}/{1}", GetType().Name, "t3_korpus"));
        ResourceRequest request = Resources.LoadAsync<GameObject>(path);

        yield return request;
        _tankPrefab = (GameObject) request.asset;
    }

    void LateUpdate() {
        if (_tankPrefab == null) {
            return;
        }

        var dt = Time.time - _lastAnimationStartTime;
        if (dt > TimeBeetweenAnimations) {
            _lastAnimationStartTime = Time.time;

            var o = Instantiate(_tankPrefab, new Vector3(200, 200), transform.rotation);
            o.transform.SetParent(transform, false);
            _objects.Add(o);
        }

        // A fourth instance is removed in the same frame it appears, so at most three remain
        // between frames.
        if (_objects.Count < 4) {
            return;
        }

        Destroy(_objects[0]);
        _objects.RemoveAt(0);
    }

    public void Play() {
        this.WaitCallback(ResourceLoad(), StartBuild);
    }

    public void Pause() {
        // Clearing the prefab also makes LateUpdate and StartBuild do nothing.
        _tankPrefab = null;
        foreach (var o in _objects) {
            Destroy(o);
        }
        _objects.Clear();
    }

    protected void StartBuild() {
        if (_tankPrefab == null) {
            return;
        }

        var o = Instantiate(_tankPrefab, Vector3.zero, transform.rotation);
        // Moves the first instance's animation six seconds in.
        o.GetComponent<Animation>()["t3_korpus@go"].time = TimeBeetweenAnimations;
        o.transform.SetParent(transform);
        _objects.Add(o);
    }
}
