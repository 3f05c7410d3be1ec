/*
 * Carries a stage_id number on a map object; its Start and Update do nothing.
 */
using UnityEngine;

public class MapStageObject : MonoBehaviour
{
		public int stage_id = 0;

		void Start ()
		{

		}
    
		void Update ()
		{
    
		}
    
}
