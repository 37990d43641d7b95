// Stand-in for NGUI's UILabel: the text that it would draw.
using UnityEngine;

public class UILabel : MonoBehaviour {

	public string text = "";
}
