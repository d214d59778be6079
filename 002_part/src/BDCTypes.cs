/// <summary>
/// Declares fixed sets of named options, and each member carries an explicit integer, so the stored
/// numbers stay the same even if members are reordered; every enum runs from 0 upward without gaps.
/// </summary>
public enum ConnectArt
{
    BCA_AdhaesiveBruecke = 0,
    BCA_MarylandBruecke  = 1,
    BCA_Verblockung      = 2,
    BCA_Modellguss       = 3,
    BCA_Steg             = 4
}

public enum Denture
{
    BD_AllTeeth = 0,
    BD_UpperTeeth = 1,
    BD_LowerTeeth = 2
}

public enum DyeGumsAktion
{
    BDA_Standard = 0,
    BDA_Mundkrankheit = 1,
    BDA_Mundkrankheit_Symbolisch = 2
}

/// <summary>
/// Values run from 0 to 17; because C# does not check enum casts, casting an int outside that range
/// still yields a value that matches no name.
/// </summary>
public enum FarbIndex
{
    BFI_Standard         = 0,
    BFI_Schwarz          = 1,
    BFI_Dunkelgrau       = 2,
    BFI_Grau             = 3,
    BFI_Grellweiss       = 4,
    BFI_Rot              = 5,
    BFI_Gelb             = 6,
    BFI_Gruen            = 7,
    BFI_Blau             = 8,
    BFI_Lila             = 9, 
    BFI_Braun            = 10,
    BFI_Orange           = 11,
    BFI_Tuerkis          = 12,
    BFI_LichtBlau        = 13,
    BFI_LichtGelb        = 14,
    BFI_LichtGruen       = 15,
    BFI_LichtRot         = 16,
    BFI_Schraffiert     = 17
}

public enum Gender
{
    BG_Male   = 0,
    BG_Female = 1
}

/// <summary>
/// Shares the BG_ prefix with Gender's members without a clash, because C# scopes enum members to
/// their own type.
/// </summary>
public enum Gums
{
     BG_BothGums = 0,
     BG_UpperGum = 1,
     BG_LowerGum = 2
}

/// <summary>
/// Members ending in _Schraffiert are not one block: they sit at 25 to 31 and 33 to 38, with
/// BMI_Falschfarben at 32 between them.
/// </summary>
public enum MaterialIndex
{
    BMI_Zahn      = 0,
    BMI_Plaque    = 1,
    BMI_Zahnstein = 2,
    BMI_Karioes   = 3,
    BMI_Zerstoert = 4,
    BMI_Defekt    = 5,
    BMI_Fissurenversiegelung = 6,
    BMI_Schmelzriss = 7,
    BMI_Praepariert = 8,
    BMI_Gold = 9,
    BMI_NEM = 10,
    BMI_Titan = 11,
    BMI_Amalgam = 12,
    BMI_Keramik = 13,
    BMI_Keramik_VestVerbl_Gold = 14,
    BMI_Keramik_VestVerbl_NEM = 15,
    BMI_Keramik_VollVerbl_Gold = 16,
    BMI_Keramik_VollVerbl_NEM = 17,
    BMI_Kunststoff = 18,
    BMI_Kunststoff_VestVerbl_Gold = 19,
    BMI_Kunststoff_VestVerbl_NEM = 20,
    BMI_KunststoffKlar = 21,
    BMI_Komposit = 22,
    BMI_Glasionomer = 23,
    BMI_Kompomer = 24,
    BMI_Gold_Schraffiert = 25,
    BMI_NEM_Schraffiert = 26,
    BMI_Amalgam_Schraffiert = 27,
    BMI_Keramik_Schraffiert = 28,
    BMI_Kunststoff_Schraffiert = 29,
    BMI_Komposit_Schraffiert = 30,
    BMI_Glasionomer_Schraffiert = 31,
    BMI_Falschfarben = 32,
    BMI_Keramik_VestVerbl_Gold_Schraffiert = 33,
    BMI_Keramik_VestVerbl_NEM_Schraffiert = 34,
    BMI_Keramik_VollVerbl_Gold_Schraffiert = 35,
    BMI_Keramik_VollVerbl_NEM_Schraffiert = 36,
    BMI_Kunststoff_VestVerbl_Gold_Schraffiert = 37,
    BMI_Kunststoff_VestVerbl_NEM_Schraffiert = 38,
    /// <summary>
    /// At 39 this is the highest value, so an array indexed by every member needs 40 slots.
    /// </summary>
    BMI_Modelguss_Kunststoff = 39
}
