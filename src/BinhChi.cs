/*
 * Holds one card hand built on Hand, adding named int codes and the special, CHI_AT and chi
 * fields; BinhChiResult reads arrays of this type.
 */
using tofu.god.model;

public class BinhChi : Hand
{

    /// <summary>
    /// The S_ codes repeat values from the main group, and some codes sit beside a base code at 100
    /// or 200 above it: SANH is 4, SANH_NHO 104 and SANH_LON 204.
    /// </summary>
    public const int MAU_THAU = 0;
    public const int DOI = 1;
    public const int THU = 2;
    public const int SAM_CHI = 3;
    public const int SANH = 4;
    public const int SANH_NHO = 104;
    public const int SANH_LON = 204;
    public const int THUNG = 5;
    public const int CU_LU = 6;
    public const int TU_QUY = 7;
    public const int THUNG_PHA_SANH = 8;
    public const int THUNG_PHA_SANH_HA = 108;
    public const int THUNG_PHA_SANH_THUONG = 9;

    public const int S_THUNG_PHA_SANH_HA = 108;
    public const int S_THUNG_PHA_SANH_THUONG = 9;
    public const int S_THUNG_PHA_SANH = 8;
    public const int S_TU_QUY_AT = 8;
    public const int S_TU_QUY = 8;
    public const int S_SAM_AT_CHI_CUOI = 8;
    public const int S_SAM_CHI_CUOI = 8;
    public const int S_CU_LU_CHI_2 = 8;
    public int special;
    public bool CHI_AT;
    public int chi;
    
    public BinhChi()
    {
    }

    public int identify()
    {
        if (this.CHI_AT)
        {
        }
        
        return 0;
    }
}
