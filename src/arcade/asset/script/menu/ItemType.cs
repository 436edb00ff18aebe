/// <summary>
/// Names the columns of one menu item's string row so code can read them by position, as in
/// Get(data, eType.select_max). Later names reuse earlier slots for another layout: screen_type
/// shares type's column and indicator_JP_image shares picture0's. Get returns the raw string, and
/// GetInt parses it with int.Parse, which throws on a non-numeric column.
/// </summary>
public class ItemType
{
	public enum eType
	{
		page		,
		type		,
		next		,
		text		,
		option		,
		pause		,
		explain		,
		picture0	,
		picture1	,
		picture2	,
		picture3	,
		picture4	,
		picture_end	= picture4,
		exec_type	,
		exec_confirm	,
		select_type		,
		select_default	,
		select_max		,
		selectable0	,
		selectable1	,
		selectable2	,
		selectable3	,
		selectable4	,
		selectable5	,
		selectable6	,
		selectable7	,
		selectable8	,
		selectable9	,
		selectable10	,
		selectable11	,
		selectable12	,
		selectable13	,
		selectable14	,
		selectable15	,
		selectable16	,
		selectable17	,
		selectable18	,
		selectable19	,
		selectable_end	= selectable19,
		screen_type		= type,
		item_image		= text,
		item_ex_image	= option,
		root_image_pause	= pause,
		indicator_image	= explain,
		indicator_JP_image	= picture0,
	};
	
	public const int selectable_max = 20;
	public const int pictures_max = 5;
	
	public static int GetInt( string[] array, eType type )
	{
		return int.Parse( Get( array, (int)type ) );
	}
	
	public static string Get( string[] array, eType type )
	{
		return Get( array, (int)type );
	}
	
	public static string Get( string[] array, int type )
	{
		return array[ type ];
	}
}
