using UnityEngine;

public class GlowController : MonoBehaviour
{
    private Animator animator;

    public GlowController()
    {
        
    }

    public void GlowOneTime()
    {
        // Needs Start to have run first, since animator is only assigned there.
        animator.SetTrigger("ShowGlow");
    }

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

}
