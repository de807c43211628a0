/*
 * Keeps the running score and the best score as UI text. FromBrainStart must run before UpdateText
 * because it looks up the Text component, and AppBrain calls it from Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scores : MonoBehaviour
{
    private AppBrain brain;
    private Text score_text;
    public Text text_best;
    static private int current_scores;
    public void FromBrainStart()
    {
        brain = FindObjectOfType<AppBrain>();
        text_best.text = "Best: " + AppBrain.best_score;
        // The static total is reset here at the start of each scene.
        current_scores = 0;
        score_text = GetComponent<Text>();
    }
    public void UpdateText(int scores)
    {
        current_scores += scores;
        score_text.text = "Scores: " + current_scores;
    }
    public void UpdateTextBest()
    {
        // The best score only ever rises and is kept in AppBrain's static field, so it survives
        // reloads.
        if (AppBrain.best_score < current_scores)
            AppBrain.best_score = current_scores;
        text_best.text = "Best: " + AppBrain.best_score;
    }
}
