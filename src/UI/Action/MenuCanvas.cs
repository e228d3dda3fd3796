using UnityEngine;

namespace Jalrebex.UI.Action
{
	public class MenuCanvas : MonoBehaviour
	{
		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{

		}
	}

}
