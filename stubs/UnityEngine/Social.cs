// Stand-in for the game-services platform (a sign-in service, not rebuilt), as the engine's Social:
// what is reported is held in memory for this run.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IScore
    {
        long value { get; }
        int rank { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Every score and achievement progress reported, in order, for the host to list.
        /// </summary>
        public static List<(string id, double value)> reported = new List<(string, double)>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            reported.Add((board, score));
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reported.Add((achievementID, progress));
            callback?.Invoke(true);
        }

        /// <summary>
        /// Answers half a second later with the board's scores, best first.
        /// </summary>
        public static void LoadScores(string board, Action<IScore[]> callback)
        {
            IScore[] scores = reported.Where(r => r.id == board).OrderByDescending(r => r.value)
                .Select((r, i) => new Score((long)r.value, i + 1)).ToArray();
            Engine.Later(0.5f, () => callback(scores));
        }

        record Score(long value, int rank) : IScore;
    }
}
