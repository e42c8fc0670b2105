/*
 * Lobby-side IGameDevelop implementation in which every method has an empty body. Development
 * commands, cheats, the dev shop, monitor data, config changes, the various result reports, server
 * time and echoes are all accepted and ignored while this handler is in use.
 */
using System;
using System.Collections.Generic;

namespace NGameProcess
{
    namespace NLobby
    {
        namespace NHandler
        {
            namespace NSwift
            {
                class GameDevelop : Logic.NEvent.IGameDevelop
                {
                    public GameDevelop()
                    {
                    }

                    /// <summary>
                    /// OnCommand, OnDevCommand and OnCheat all ignore their string lists, so no
                    /// command text is parsed here.
                    /// </summary>
                    public void OnCommand( List<string> stringList )
                    {
                    }

                    public void OnDevCommand( int index, List<string> stringList )
                    {
                    }

                    public void OnCheat( List<string> stringList )
                    {
                    }

                    public void OnDevShop( int from )
                    {
                    }

                    /// <summary>
                    /// The monitor list and infra index are not stored or shown.
                    /// </summary>
                    public void OnMonitor( List<Logic.NFeature.Monitor.MonitorData> monitorList, uint infraIndex )
                    {
                    }

                    public void OnDevConfig( string type, string value )
                    {
                    }

                    /// <summary>
                    /// None of the report callbacks from here to OnReportGoldApple read their
                    /// lists, so report results are not shown in the lobby.
                    /// </summary>
                    public void OnUpgradeResult( List<Logic.NEvent.UpgradeResult> resultList )
                    {
                    }

                    public void OnReportRandomBox( List<Logic.NEvent.ReportRandomBox> resultList )
                    {
                    }

                    public void OnReportGacha( List<List<Logic.NEvent.ReportGacha>> resultBundle )
                    {
                    }

                    public void OnReportJewelCombine(Logic.NEvent.ReportJewelCombine result)
                    {
                    }

                    public void OnReportJewelTransform(string commandItem, int count, List<Logic.NEvent.ReportJewelTransform> resultList)
                    {
                    }

                    public void OnReportEventRoulette(List<Logic.NEvent.ReportEventRoulette> resultList)
                    {
                    }

                    /// <summary>
                    /// The server time is not kept, so nothing in this handler can use it.
                    /// </summary>
                    public void OnServerTime(DateTime serverTime)
                    {
                    }

                    public void OnSetCheatGuildAttendance(bool isCheat)
                    {
                        
                    }

                    public void OnReportGoldApple(List<Logic.NEvent.ReportGoldApple> resultList)
                    {
                    }

                    /// <summary>
                    /// The value is typed as object and is ignored together with its type string
                    /// and key.
                    /// </summary>
                    public void OnDevelopEcho(string type, int key, object value)
                    {
                    }
                }
            }
        }
    }
}
