/*
 * Shows a rank as digit sprites followed by a label, or shows only a label when the rank is not
 * positive. The number group shrinks slightly with each digit, and both the group and the label
 * are repositioned to match.
 */
using UnityEngine;

using System.Collections.Generic;


public class RegularRank : MonoBehaviour {

    public GameObject _goRank;
    public T3DynamicFont _dfontRank;

    public GameObject _goNumber;
    public List<exSprite> _listRankNumber;

    public void SetRank(int iRank)
    {

        if (0 < iRank)
        {
            float fScale = 1.0f;
            int iDigits = 0;

            // Digits are written least significant first. For rank 12, digit 2 goes to
            // _listRankNumber[0] and digit 1 to [1], leaving iDigits 2 and fScale 0.94. The list
            // needs at least as many sprites as the rank has digits.
            while(0 < iRank)
            {
                AMisc.SetImage(_listRankNumber[iDigits], string.Format("Images/New/Number/{0}", iRank % 10));
                ++iDigits;
                iRank /= 10;

                fScale -= 0.03f;
            }

            // For rank 12, x shifts by 2·18 − 36·(2 − 0.94) = 36 − 38.16 = −2.16. The shift is
            // added to the group's current x.
            _goNumber.transform.localPosition = new Vector3(_goNumber.transform.localPosition.x + iDigits * 18 - (36 * (2f - fScale)), _goNumber.transform.localPosition.y, _goNumber.transform.localPosition.z);
            _goNumber.transform.localScale = new Vector3(fScale, fScale, 1f);
            // The label is placed 36·scale to the right of the group's new x, e.g. 33.84 after a
            // two-digit rank.
            _dfontRank.transform.localPosition = new Vector3(_goNumber.transform.localPosition.x + (36 * fScale), _dfontRank.transform.localPosition.y, _dfontRank.transform.localPosition.z);

            AMiscGame.SetGameText(_dfontRank, 607);
        }
        else
        {
            // The digit sprites are left untouched; only the label moves, to x 2.
            _dfontRank.transform.localPosition = new Vector3(2, _dfontRank.transform.localPosition.y, _dfontRank.transform.localPosition.z);

            AMiscGame.SetGameText(_dfontRank, 530);
        }
    }
}
