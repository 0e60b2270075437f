/*
 * Shows one number in txtNum and tints bgImage with cor[0] for 0, cor[1] for the eighteen numbers
 * listed in getColor, and cor[2] for any other value, negatives and numbers above 36 included.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogNumRoleta : MonoBehaviour {
    public Text txtNum;
    public Image bgImage;

    public Color[] cor;
    
    public void setNum(int num)
    {
        txtNum.text = num.ToString();
        bgImage.color = cor[getColor(num)];
    }

    /// <summary>
    /// cor needs at least three entries; e.g. 19 gives 1 and 20 gives 2.
    /// </summary>
    int getColor(int num)
    {
        if (num == 0)
        {
            //verde
            return 0;
        }
        else if (num == 1 || num == 3 || num == 5 || num == 7 || num == 9 || num == 12 || num == 14 || num == 16 || num == 18 || num == 19 || num == 21 || num == 23 || num == 25 || num == 27 || num == 30 || num == 32 || num == 34 || num == 36)
        {
            //vermelho
            return 1;
        }
        else
        {
            //preto
            return 2;
        }
    }

	void Start () {
		
	}
	
	void Update () {
		
	}
}
