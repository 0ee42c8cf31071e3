/// <summary>
/// Records a type code, a position built from two integer coordinates, and a use counter that
/// SetItem resets to zero and CountUp raises by one.
/// </summary>
public class FieldItemData
{

    public int itemType;
    public int useCount = 0;
    public UnityEngine.Vector2 pos;
    public static int TYPE_ITME = 1;
    public static int TYPE_MONSTER = 2;
    public void SetItem(int type_p, int localx_p, int localy_p)
    {
        this.useCount = 0;
        this.itemType = type_p;
        this.pos = new UnityEngine.Vector2((float)localx_p, (float)localy_p);
    }

    public void CountUp()
    {
        this.useCount++;
    }

}
