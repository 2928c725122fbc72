/// <summary>
/// Eagerly created singleton that holds four Resources assets read from fixed ExcelData paths; the
/// fields stay null until LoadItemData runs, and an asset of another type makes its cast throw.
/// </summary>
public class System_ExcelData
{
    public Entity_Item_Info data_Item_info;
    public Font_Data data_Font_Data;
    public Item_Table_Sheet data_Item_Table;
    public Ruby_Table_Sheet data_ruby_Table;

    public static System_ExcelData _singleton = new System_ExcelData ();

    public static System_ExcelData This ()
    {
        return _singleton;
    }

    public void LoadItemData ()
    {
        data_Item_info = ( Entity_Item_Info )UnityEngine.Resources.Load ( "ExcelData/Item_Info" );

        data_Font_Data = ( Font_Data )UnityEngine.Resources.Load ( "ExcelData/Font_Data" );

        data_Item_Table = ( Item_Table_Sheet )UnityEngine.Resources.Load ( "ExcelData/Item_Table" );

        data_ruby_Table = ( Ruby_Table_Sheet )UnityEngine.Resources.Load ( "ExcelData/Ruby_Table" );
    }
}
