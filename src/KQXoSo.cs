/*
 * Plain holder of eight strings, set field by field or all at once through the eight-argument
 * constructor, in the same order.
 */
using System;
public class KQXoSo
{
	public String dacbiet,nhat,nhi,ba,bon,nam,sau,bay;



	public KQXoSo ()
	{
	}
	public KQXoSo (String _dacbiet,String _nhat,String _nhi,String _ba,String _bon,String _nam,String _sau,String _bay)
	{
		dacbiet = _dacbiet;
		nhat = _nhat;
		nhi = _nhi;
		ba = _ba;
		bon = _bon;
		nam = _nam;
		sau = _sau;
		bay = _bay;
	}
}
