/*
 * Reads one fun-park level's world name, id and flower count from three consecutive text lines,
 * keeping the id both as text and as a number.
 */
using System.IO;

public class FunParkLevelSetting 
{
	public string worldName= string.Empty;
	public string Id = string.Empty;
    
    public int numericId;
    
	public int totalNumFlowers = 0;
	
	public void Parse(TextReader reader)
	{
		worldName = reader.ReadLine();
		
		Id = reader.ReadLine();
        // int.Parse throws on a line that is not a whole number, and also when ReadLine returned
        // null at the end of the input.
        numericId = int.Parse(Id);
		
		totalNumFlowers = int.Parse(reader.ReadLine());
	}
}
