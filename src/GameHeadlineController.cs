/*
 * Shows or hides the headline through the Animator bool "isVisible" and writes a nation's element
 * and group counters as text.
 */
using UnityEngine;
using UnityEngine.UI;
using ru.cyvomex.tanks;

public class GameHeadlineController : MonoBehaviour
{
	public GameObject ElementCountGameObject;
	public GameObject GroupCountGameObject;

	public void Show()
	{
		Animator animator = GetComponent<Animator>();	

		animator.SetBool("isVisible", true);
	}
	
	public void Hide()
	{
		Animator animator = GetComponent<Animator>();	
		
		animator.SetBool("isVisible", false);
	}
	
	// Use this for initialization
	void Start()
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// Each counter is the count for true, then a slash, then the count for false. For example, 12
	/// and 40 give "12/40".
	/// </summary>
	public void UpdateCounters(Nation nation)
	{
		Text elementCountText = ElementCountGameObject.GetComponent<Text>();

		elementCountText.text = nation.GetElementsCount(true) + "/" + nation.GetElementsCount(false);

		Text groupCountText = GroupCountGameObject.GetComponent<Text>();
		
		groupCountText.text = nation.GetGroupsCount(true) + "/" + nation.GetGroupsCount(false);
	}
}
