using UnityEngine;

public class GroupBackArrowController : MonoBehaviour
{
	private SpriteRenderer r;

	// Use this for initialization
	void Start()
	{
		r = this.GetComponent<SpriteRenderer>();
	}

	private void show() {
		r.enabled = true;
	}

	/// <summary>
	/// The arrow appears after 0.5 s. Hide cancels a pending show, so a quick hide wins.
	/// </summary>
	public void Show()
	{
		Invoke ("show", 0.5f);
	}
	
	public void Hide()
	{
		CancelInvoke ("show");

		r.enabled = false;
	}

	// Update is called once per frame
	void Update()
	{
	}
}
