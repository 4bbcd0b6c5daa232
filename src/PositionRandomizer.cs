using UnityEngine;

public class PositionRandomizer : MonoBehaviour
{

    //------------------------ Esse script randomiza a posição de um objeto no cenário. 
    //------------------ Para isso, coloque o script em um objeto e adiciona as informações:

    //posiçãoAlternativa = Será a posição na qual o objeto poderá ser movido. Caso ele não mude para esse valor, permanecerá onde deveria estar.

    public Vector3 alternativePosition;

    void Awake()
    {
        // Integer Random.Range excludes its max, so this is 0 or 1. That gives a half chance of
        // moving to alternativePosition, a local position.
        int possibility = Random.Range(0, 2);

        if (possibility == 0)
        {
            transform.localPosition = alternativePosition;
        }
    }
}
