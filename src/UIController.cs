/*
 * Shows one CIobj element to stand for p out of hpmax.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    private int hp;
    public GameObject[] CIobj;
    
    public void Hp(int p, int hpmax)
    {
        // Integer scaling: with 10 elements, p 13 of 20 gives 130 / 20 = 6, so only CIobj[5]
        // shows. Zero shows the first.
        hp = CIobj.Length*p / hpmax;
        if (hp < 1)
        {
            hp = 1;
        }

        for (int i = 1; i < CIobj.Length + 1; i++)
        {

            if (i == hp)
            {
                CIobj[i - 1].SetActive(true);
            }
            else
            {
                CIobj[i - 1].SetActive(false);
            }

        }

    }
}
