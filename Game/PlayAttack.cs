/*
 * Plays the ATTACK1 state on this object's Animator as soon as it starts.
 */
using UnityEngine;

[System.Serializable]

//Derived from MonoBehaviour
public class PlayAttack: MonoBehaviour
{
    public Animator animator;
    
	public virtual void Start()
	{
		animator = (Animator)GetComponent(typeof(Animator));
		animate();
	}
	
	public virtual void animate()
	{
        animator.Play("ATTACK1");
	}
}
