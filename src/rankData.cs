/// <summary>
/// Plain record that rankXml.xmlLoad fills from one SuppoterSet node.
/// </summary>
public class rankData {
	public string name;//suppoter's name
	public int shot;//suppoter's shot power
	public int tic;//suppoter's tic
	public string force;//How wide-ranging is the suppoter power
	public string property;//suppoter's property
	public int hp;//suppoter's hp
	public string function;//suppoter's function
	public string stance;//suppoter's stance
	public int id;//suppoter's unit number
}
