using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carrossel do menu: desliza o conteudo ate centralizar o cartaz atual; isMoving enquanto desliza.
/// </summary>
public class LevelMenu2D : MonoBehaviour
{
    public static LevelMenu2D I;

    public List<GameObject> itemsList = new List<GameObject>();
    /// <summary>Unidades por segundo.</summary>
    public float velocidade = 6000f;

    public bool isMoving;
    public int CurrentItem;

    Vector3 alvo;

    void Awake()
    {
        I = this;
    }

    public void gotoNextItem()
    {
        gotoItem(CurrentItem + 1);
    }

    public void gotoBackItem()
    {
        gotoItem(CurrentItem - 1);
    }

    /// <summary>Indices fora da lista param no primeiro ou no ultimo cartaz.</summary>
    public void gotoItem(int item)
    {
        if (itemsList.Count == 0) return;
        CurrentItem = Mathf.Clamp(item, 0, itemsList.Count - 1);
        Vector3 pos = itemsList[CurrentItem].transform.localPosition;
        alvo = new Vector3(-pos.x, transform.localPosition.y, transform.localPosition.z);
        isMoving = true;
    }

    /// <summary>Troca os cartazes do carrossel e volta ao primeiro.</summary>
    public void DefinirItens(List<GameObject> itens)
    {
        itemsList = itens;
        CurrentItem = 0;
        gotoItem(0);
    }

    void Update()
    {
        if (!isMoving) return;
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, alvo, velocidade * Time.deltaTime);
        if (transform.localPosition == alvo) isMoving = false;
    }
}
