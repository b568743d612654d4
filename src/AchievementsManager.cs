/*
 * Keeps the set of earned achievements in one static AchievementData shared by every instance,
 * loaded from an XML file under the persistent data path and rewritten after each new award. Start
 * must run before Award or CreateDefaultAchievementFile, because it sets DataFilePath and loads
 * the data. If reading the file yields null, Start builds the default list of every achievement id
 * and writes it out. Award acts only when the data reports the id as newly earned: it reports full
 * progress to the social service, saves the file, then raises AchievementEarned.
 */
using UnityEngine;
using System;
public class AchievementsManager : MonoBehaviour
{
    /// <summary>
    /// Raised with the id only after Award has saved a newly earned achievement.
    /// </summary>
    public static event Action<string> AchievementEarned;
    public static string DataFilePath;
    /// <summary>
    /// Static, so a second manager's Start keeps the data already loaded instead of rereading the
    /// file.
    /// </summary>
    private static AchievementData data;

    /// <summary>
    /// Ids passed to Award and reported to the social service; DefaultData registers each of them
    /// in a fresh file.
    /// </summary>
    public static readonly string FirstOnesFree = "FirstOnesFree_MidnightTerrors";
    public static readonly string CloseOneKid = "CloseOneKid_MidnightTerrors";
    public static readonly string YukaTrophy = "YukaTrophy_MidnightTerrors";
    public static readonly string ToyBlocks = "ToyBlocks_MidnightTerrors";
    public static readonly string SavingPrivateRyan = "SavingPrivateRyan_MidnightTerrors";
    public static readonly string Bankroll = "Bankroll_MidnightTerrors";
    public static readonly string PreparationIsKey = "PreparationIsKey_MidnightTerrors";
    public static readonly string LikeHerdingCats = "LikeHerdingCats_MidnightTerrors";
    public static readonly string LikeHerdingACat = "LikeHerdingACat_MidnightTerrors";
    public static readonly string SlightDanger = "SlightDanger_MidnightTerrors";
    public static readonly string BedtimeCasey = "BedtimeCasey_MidnightTerrors";
    public static readonly string DonyToast = "DonyToast_MidnightTerrors";
    public static readonly string HiddenMessages = "HiddenMessages_MidnightTerrors";
    public static readonly string ThatsAlotOfSkateboard = "ThatsAlotOfSkateboard_MidnightTerrors";
    public static readonly string ThatOneKidWhoCouldntMaze = "ThatOneKidWhoCouldntMaze_MidnightTerrors";
    public static readonly string TheyreMagical = "TheyreMagical_MidnightTerrors";
    public static readonly string Corn = "Corn_MidnightTerrors";
    public static readonly string Ouch = "Ouch_MidnightTerrors";

    void Start()
    {
        DataFilePath = Application.persistentDataPath + "/AchievementData.xml";
        // Later instances return here, but only after setting DataFilePath to the same path again.
        if (data != null)
        {
            return;
        }
        data = XDocumentIO.CreateFromXDocument<AchievementData>(DataFilePath);
        if (data == null)
        {
            data = DefaultData();
            XDocumentIO.WriteToXDocument<AchievementData>(DataFilePath, data);
        }
    }


    public static void Award(string name)
    {
        // Try to earn the achievement
        if (data.Earn( name ))
        {
            // A progress of 100 marks the achievement complete on the platform; the result arrives
            // later in HandleReportProgress and does not affect the local save.
            Social.ReportProgress( name, 100, HandleReportProgress );
            Debug.Log( "Awarded " + name);

            // Persist the change
            XDocumentIO.WriteToXDocument<AchievementData>( DataFilePath, data );

            // Notify any observers of this change
            if (AchievementEarned != null)
            {
                AchievementEarned( name );
            }
        }
    }

    private static void HandleReportProgress(bool success)
    {
        if (success)
        {
            Debug.Log( "Achievement Report Successful." );
        }
        else
        {
            Debug.Log( "Achievement Report Failed." );
        }
    }

    /// <summary>
    /// Overwrites the file with a freshly built default set; the in-memory data is left unchanged.
    /// </summary>
    public static void CreateDefaultAchievementFile()
    {
        XDocumentIO.WriteToXDocument<AchievementData>(DataFilePath, DefaultData());
    }

    private static AchievementData DefaultData()
    {
        var data = new AchievementData();
        data.Add( FirstOnesFree );
        data.Add( CloseOneKid );
        data.Add( YukaTrophy );
        data.Add( ToyBlocks );
        data.Add( SavingPrivateRyan );
        data.Add( Bankroll );
        data.Add( PreparationIsKey );
        data.Add( LikeHerdingACat );
        data.Add( LikeHerdingCats );
        data.Add( SlightDanger );
        data.Add( BedtimeCasey );
        data.Add( DonyToast );
        data.Add( HiddenMessages );
        data.Add( ThatsAlotOfSkateboard );
        data.Add( ThatOneKidWhoCouldntMaze );
        data.Add( TheyreMagical );
        data.Add( Corn );
        data.Add( Ouch );
        return data;
    }
}
