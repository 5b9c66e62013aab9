/*
 * Button script that sets Revive's Time to 30 at start and on click, then calls
 * Master.instance.ZamknijOkna; Revive may be absent.
 */
using UnityEngine;

public class BtnClosZaMKasy : MonoBehaviour
{
    public static BtnClosZaMKasy instance;

    private void Start()
    {
        instance = this;
        if(Revive.instance != null)
            Revive.instance.Time = 30;
    }

    public void OnClick() {
        if(Revive.instance != null)
            Revive.instance.Time = 30;
        Master.instance.ZamknijOkna();
    }
}
