using UnityEngine;

public class WizardAnimControl : MonoBehaviour {
}
