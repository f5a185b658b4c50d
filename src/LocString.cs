/// <summary>
/// Value type pairing a string id with its ru and en text fields.
/// </summary>
struct LocString {
	public string id;
	public string string_ru;
	public string string_en;
}
