using UnityEngine;

public class Barrel : MonoBehaviour {

    void Start()
    {
        
        if (Level.manager.tutorial)
        {
			//Mostra o efeito de brilho para auxiliar a pessoa a entender que esse objeto é útil
            transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
    }
}
