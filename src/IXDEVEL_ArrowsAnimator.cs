/*
 * Lights arrow objects one after another at 0.3 second steps, then hides them all and starts
 * again, looping without end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IXDEVEL_ArrowsAnimator : MonoBehaviour
{

	public GameObject [] arrowList;
	// Use this for initialization
	void Start ()
	{
		AnimateArrows ();
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void AnimateArrows ()
	{
		StartCoroutine ( WaitCouroutine () );

	}

	IEnumerator WaitCouroutine ()
	{

		for (int i = 0; i < arrowList.Length; i++) {

			arrowList [i].SetActive ( false );

		}
		for (int i = 0; i < arrowList.Length; i++) {
			
			arrowList [i].SetActive ( true );


			yield return new WaitForSeconds ( 0.3f );
			if (i == arrowList.Length-1) {
				i = 0;
				for(;i<arrowList.Length;i++)
				{
					arrowList [i].SetActive ( false );
				}
				// Setting i to -1 lets the loop's i++ bring it back to 0, so the sequence restarts
				// from the first arrow.
				i = -1;
			}
		}

	}
}
