using UnityEngine;

public class ResultManager : MonoBehaviour {
}
