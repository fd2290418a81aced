// Stand-in for the online leaderboard server and its client: one board kept in memory for the run,
// one row per name, this device's rows marked with its uuid. Every request is accepted and answered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Board_Game
{
    public class LB_ManagerBoard
    {
        class Row
        {
            public string name, uuid;
            public float score;
        }
        static LB_ManagerBoard instance = new LB_ManagerBoard();
        List<Row> rows = new List<Row>();
        string uuid = Guid.NewGuid().ToString();

        public static LB_ManagerBoard In
        {
            get { return instance; }
        }
        // "addscore" keeps a name's higher score, "addscoremin" its lower one.
        public bool addScore(string mode, string name, float score, Action<bool> callback)
        {
            Row row = rows.Find(r => r.name == name);
            if (row == null)
            {
                rows.Add(new Row { name = name, uuid = uuid, score = score });
            }
            else if (mode == "addscore" ? score > row.score : score < row.score)
            {
                row.score = score;
            }
            callback(true);
            return true;
        }
        // count rows from start, the highest score first.
        public bool getScore(string board, int count, int start, Action<string, List<string>, List<string>, List<string>, bool> callback)
        {
            List<Row> top = Ranked().Skip(start).Take(count).ToList();
            callback(board, top.Select(r => r.name).ToList(), top.Select(r => r.score.ToString()).ToList(), top.Select(r => r.uuid).ToList(), true);
            return true;
        }
        // This device's best row from start on, with its 1-based rank.
        public bool getUUID_Score(string board, int start, Action<string, List<string>, List<string>, List<string>, List<string>, bool> callback)
        {
            List<Row> ranked = Ranked();
            List<Row> mine = ranked.Skip(start).Where(r => r.uuid == uuid).Take(1).ToList();
            callback(board, mine.Select(r => (ranked.IndexOf(r) + 1).ToString()).ToList(), mine.Select(r => r.name).ToList(), mine.Select(r => r.score.ToString()).ToList(), mine.Select(r => r.uuid).ToList(), true);
            return true;
        }
        List<Row> Ranked()
        {
            return rows.OrderByDescending(r => r.score).ToList();
        }
    }
}
