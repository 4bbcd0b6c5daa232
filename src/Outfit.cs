/*
 * Sets the main texture of the selected character's model to its original or alternative texture,
 * indexed by SelectCharacter.selectedCharacter. GetInfo must run before each swap to find the
 * renderer through a fixed child path, which is one level deeper for character 4. Pressing 1
 * restores the original. Because sharedMaterial is changed, every renderer sharing that material
 * shows the new texture.
 */
using UnityEngine;

public class Outfit : MonoBehaviour
{

    //Esse script faz com que as roupas dos personagens troquem

    Renderer renderer;
    /// <summary>
    /// Both arrays are sized from IAPmanager.characters.Length, one slot per character index.
    /// </summary>
    public Texture[] originalTexture = new Texture[IAPmanager.characters.Length];
    public Texture[] alternativeTexture = new Texture[IAPmanager.characters.Length];
    int characterNumber;

    void GetInfo()
    {
        //Pegar informacoes do personagem atual
        characterNumber = SelectCharacter.selectedCharacter;
        if (characterNumber == 4)
        {
            renderer = SelectCharacter.manager.characterModels.GetChild(characterNumber).GetChild(0).GetChild(1).GetChild(0).GetComponent<Renderer>();
        }
        else
        {
            renderer = SelectCharacter.manager.characterModels.GetChild(characterNumber).GetChild(0).GetChild(0).GetComponent<Renderer>();
        }

        Texture currentTextureInfo = renderer.sharedMaterial.mainTexture;
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            //Original outfit
            FirstOutfit();
        }
    }

    public void FirstOutfit()
    {
        GetInfo();

        //Original outfit
        renderer.sharedMaterial.mainTexture = originalTexture[characterNumber];
        Debug.Log("Original outfit");
    }

    public void SecondOutfit()
    {
        GetInfo();

        //Alternative outfit
        renderer.sharedMaterial.mainTexture = alternativeTexture[characterNumber];
        Debug.Log("Alternative outfit");
    }

}
