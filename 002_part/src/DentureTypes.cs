/*
 * Declares the enumerations used by the rest of the program: display modes, indices of tooth
 * object kinds, position codes stored as letters, root treatments and prosthesis kinds.
 */
using UnityEngine;
/// <summary>
/// Members have no explicit values, so they number from 0 (BM_SolidHead) to 3 (BM_180Denture) in
/// declaration order.
/// </summary>
public enum Mode
{
    BM_SolidHead,
    BM_TransparentHead,
    BM_InvisibleHead,
    BM_180Denture,
}
/// <summary>
/// Values follow declaration order from 0, so inserting a member shifts every later index by one.
/// </summary>
public enum ObjIndex
{
    BOI_GesunderZahn,
    BOI_FehlenderZahn,
    BOI_Abrasion,
    BOI_Praeparation,
    BOI_Krone,
    BOI_KroneMitKeramikschulter,
    BOI_Bruecke,
    BOI_AdhaesivBruecke,
    BOI_KroneHemisektionMesial,
    BOI_KroneHemisektionDistal,
    BOI_BrueckeHemisektionMesial,
    BOI_BrueckeHemisektionDistal,
    BOI_ErsetzterZahn,
    BOI_StabgeschiebeMesial,
    BOI_StabgeschiebeDistal,
    BOI_RSSGeschiebe,
    BOI_GebogeneKlammerEinarmigMesial,
    BOI_GebogeneKlammerEinarmigDistal,
    BOI_GegosseneKlammerEinarmigMesial,
    BOI_GegosseneKlammerEinarmigDistal,
    BOI_GegosseneKlammerZweiarmigMesial,
    BOI_GegosseneKlammerZweiarmigDistal,
    BOI_Wurzelstiftkappe,
    BOI_Stiftaufbau,
    BOI_SchraubenimplantatEinzeitigKurz,
    BOI_SchraubenimplantatEinzeitigMittel,
    BOI_SchraubenimplantatEinzeitigLang,
    BOI_SchraubenimplantatZweizeitigKurz,
    BOI_SchraubenimplantatZweizeitigMittel,
    BOI_SchraubenimplantatZweizeitigLang,
    BOI_ZylinderimplantatEinzeitigKurz,
    BOI_ZylinderimplantatEinzeitigMittel,
    BOI_ZylinderimplantatEinzeitigLang,
    BOI_ZylinderimplantatZweizeitigKurz,
    BOI_ZylinderimplantatZweizeitigMittel,
    BOI_ZylinderimplantatZweizeitigLang,
    BOI_PfostenKronenaufbau,
    BOI_PfostenStegaufbau,
    BOI_PfostenKugelkopfAttachment,
    BOI_BracketAussen,
    BOI_BracketInnen,
    BOI_DoppelbracketAussen,
    BOI_DoppelbracketInnen,
    BOI_BandAussen,
    BOI_BandInnen,
    BOI_BandAussenDistal,
    BOI_BandInnenDistal,
    /// <summary>
    /// Counts the members above it: 47 entries at 0 to 46 give this member the value 47, usable as
    /// an array size or loop bound.
    /// </summary>
    BOI_NumberOfEntries
};
/// <summary>
/// Each value is a character's code, so casting a char such as 'h' gives BP_Hinten, while a char
/// with no matching member casts to an unnamed value.
/// </summary>
public enum Position
{
    BP_Vorne = 'v',
    BP_Hinten = 'h',
    BP_Innen = 'i',
    BP_Aussen = 'a',
    BP_Oben = 'o',
    BP_Unten = 'u',
    BP_Fehler = 'f'
};
/// <summary>
/// Explicit values 0 to 5 keep each integer tied to the same member even if members are reordered.
/// </summary>
public enum RootAktion
{
    BRA_Standard = 0,
    BRA_WurzelfuellungIntakt = 1,
    BRA_WurzelfuellungUnvollstaendig = 2,
    BRA_WurzelspitzeReseziert = 3,
    BRA_Wurzelrest = 4,
    BRA_Herd = 5
};
public enum ProthesenArt
{
    BPA_TotalProthese = 0,
    BPA_Schiene = 1,
};
