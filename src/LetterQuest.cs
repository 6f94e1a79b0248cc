/*
 * Runs a daily word quest. `Awake` loads the saved day. It either restores the word, the revealed
 * letters and the finished flag, or starts a fresh day with every letter hidden as '_'. `Start`
 * then builds one letter slot per child of `lettersHolder`, using the word and guesses that `Load`
 * has already set. `GetLetter` offers a random hidden position, and `AddLetter` reveals it, saves
 * and animates it. Every change is sent as a `WordData` snapshot to listeners registered through
 * `RegisterOnQuestUpdate`. `UpdateQuest` grants a level reward only when the word was finished
 * during the current run.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

[CreateAssetMenu(fileName = "LetterArray", menuName = "Calsaza/LetterArray")]
public class LetterArray : ScriptableObject
{
    public Mesh[] letters;
}

public class WordData
{
    public string word;
    public bool done;
    public int coin;
    public int crystal;
    public bool animate;
}

public class WordUpdateEvent : UnityEvent<WordData> { }

public class LetterQuestManager : MonoBehaviour
{
    public static LetterQuestManager Instance;

    /// <summary>
    /// Set on the day the word is completed, and cleared only when a new day starts.
    /// </summary>
    internal bool finishedForToday { get; private set; }

    private DateTime startDate = new DateTime(2017, 11, 20);

    public WordArray wordArray;
    public GameObject hudWordDisplay;
    public Transform lettersHolder;
    public int baseCrystal;

    private WordUpdateEvent onWordUpdate;

    private Text[] lettersArr;
    private Animator[] lettersAnimatorArr;
    /// <summary>
    /// Copies `finishedForToday` at load, so a word already finished in an earlier run is not
    /// rewarded again.
    /// </summary>
    private bool wasFinishedOnRunStart;

    private int dayIndex;

    private string todayWord;
    /// <summary>
    /// One char per letter of `todayWord`. It holds '_' for a hidden letter and the real letter
    /// once revealed.
    /// </summary>
    private char[] gueses;

    private void Awake()
    {
        Instance = this;
        onWordUpdate = new WordUpdateEvent();
        Load();
        Debug.Log("Day index: " + dayIndex);
    }

    void Start()
    {
        // One Text and one Animator are taken from each child. Children beyond the word's length
        // are deactivated, so a 5-letter word with 8 slots shows 5.
        var count = lettersHolder.childCount;
        lettersAnimatorArr = new Animator[count];
        lettersArr = new Text[count];
        for (int i = 0; i < count; i++)
        {
            var child = lettersHolder.GetChild(i);
            var childObject = child.gameObject;
            lettersArr[i] = childObject.GetComponent<Text>();
            if (i < gueses.Length)
            {
                lettersArr[i].text = gueses[i].ToString().ToUpper();
            }
            lettersAnimatorArr[i] = child.GetComponent<Animator>();
            childObject.SetActive(i < todayWord.Length);
        }
    }

    public void UpdateQuest()
    {
        // True only if the word was completed after this run loaded.
        var rewarding = finishedForToday && !wasFinishedOnRunStart;
        if (rewarding)
        {
            LevelRewardManager.Instance.AddReward(LevelRewardType.LetterContainer);
        }
        onWordUpdate.Invoke(GetData(rewarding));
    }

    //пишет в трубу
    private WordData GetData(bool doAnimation = false)
    {
        // The coin and crystal amounts are fixed at 1 here. Only `UpdateQuest` passes animate =
        // true.
        return new WordData
        {
            animate = doAnimation,
            coin = 1,
            crystal = 1,
            done = finishedForToday,
            word = WordProgress,
        };
    }

    //подключает трубы
    public void RegisterOnQuestUpdate(UnityAction<WordData> fun)
    {
        // The new listener gets the current state at once, and then receives every later update.
        fun.Invoke(GetData());
        onWordUpdate.AddListener(fun);
    }

    public void RemoveOnQuestUpdate(UnityAction<WordData> fun)
    {
        onWordUpdate.RemoveListener(fun);
    }

    // ЗАГРУЗКА

    // Equivalent - first start
    private void Load()
    {
        // -1 is the default when nothing has been saved yet, so a first launch also goes the
        // new-day way.
        int saveDayIndex = Storage.Get(KeysInt.LQDayIndex, -1);
        if (saveDayIndex == -1 || saveDayIndex != Today())
        {
            ChangeDayIndex();
        }
        else
        {
            dayIndex = Today();
            finishedForToday = Storage.Get(KeysBool.LQFinished, false);
            wasFinishedOnRunStart = finishedForToday;
            // The day index is reduced modulo the word count, so it always falls inside the array.
            todayWord = wordArray.words[dayIndex % wordArray.words.Length];
            var saved = Storage.Get(KeysStr.LQGuess, string.Empty);
            gueses = new char[todayWord.Length];
            // Copies only as many saved chars as today's word has letters.
            for (int i = 0; i < todayWord.Length; i++)
            {
                gueses[i] = saved[i];
            }
            UpdateText();
        }
    }

    private IEnumerator DisplayLetter(int n)
    {
        hudWordDisplay.SetActive(true);
        lettersAnimatorArr[n].SetTrigger("play");
        lettersArr[n].text = todayWord[n].ToString().ToUpper();
        // Waits one frame so that the state info read next reflects the triggered animation. The
        // display is then hidden after that clip's length.
        yield return null;
        var len = lettersAnimatorArr[n].GetCurrentAnimatorStateInfo(0).length;
        yield return new WaitForSeconds(len);
        hudWordDisplay.SetActive(false);
    }

    private void Save()
    {
        // Saves the finished flag, the day and the guesses together, so that `Load` can restore a
        // consistent state on the same day.
        Storage.Set(KeysBool.LQFinished, finishedForToday);
        Storage.Set(KeysInt.LQDayIndex, dayIndex);
        Storage.Set(KeysStr.LQGuess, new string(gueses));
    }

    // НОВЫЙ ДЕНЬ
    public void ChangeDayIndex()
    {
        dayIndex = Today();
        finishedForToday = false;

        // Starts the day with every position hidden, then saves it and notifies listeners.
        todayWord = wordArray.words[dayIndex % wordArray.words.Length];
        gueses = new char[todayWord.Length];
        for (int i = 0; i < gueses.Length; i++)
        {
            gueses[i] = '_';
        }
        Save();
        UpdateText();
    }

    private void UpdateText()
    {
        onWordUpdate.Invoke(GetData());
    }

    private string WordProgress
    {
        get
        {
            // Each char is followed by a space and the whole string is uppercased. Guesses "c_t"
            // give "C _ T ".
            var sb = new StringBuilder();
            for (int i = 0; i < gueses.Length; i++)
            {
                sb.Append(gueses[i]);
                sb.Append(' ');
            }
            return sb.ToString().ToUpper();
        }
    }

    public bool AddLetter(int index)
    {
        // Rejects the call when the word is already done, when the index is past the end, or when
        // that position is already revealed. In any of these cases nothing is saved or animated.
        if (finishedForToday) return false;
        if (index >= gueses.Length) return false;
        if (alreadyFound(index)) return false;

        gueses[index] = todayWord[index];
        if (checkFinished())
        {
            // The flag is set before `Save`, so completion is stored in the same write as the last
            // letter.
            finishedForToday = true;
            onFinidsed();
        }

        Save();
        UpdateText();

        StartCoroutine(DisplayLetter(index));
        return true;
    }

    private void onFinidsed()
    {
        Debug.Log("LetterQuestFinished!");
    }

    public Tuple<char, int> GetLetter()
    {
        // A space and -1 mark that there is nothing left to offer.
        if (finishedForToday) return new Tuple<char, int>(' ', -1);
        int index = ChooseRandomIndex();
        return new Tuple<char, int>(todayWord[index], index);
    }

    private bool checkFinished()
    {
        // The word counts as complete only when every guess char equals the word's char in order.
        return finishedForToday || new string(gueses) == todayWord;
    }

    private bool alreadyFound(int index)
    {
        return gueses[index] == todayWord[index];
    }

    private int ChooseRandomIndex()
    {
        // Collects the indices still hidden into the front of `indexArr`. The integer Random.Range
        // excludes its upper bound, so j picks one of the first `count` entries.
        var n = gueses.Length;
        var indexArr = new int[n];
        var count = 0;
        for (int i = 0; i < n; i++)
        {
            if (!alreadyFound(i))
            {
                indexArr[count] = i;
                count++;
            }
        }
        var j = UnityEngine.Random.Range(0, count);
        return indexArr[j];
    }

    private int Today()
    {
        // Days since the start date; they cycle through the word list, so with 30 words day 31
        // shows word 1.
        return (DateTime.Now - startDate).Days;
    }

    public TimeSpan TillEndOfDay()
    {
        // The time left until the next local midnight.
        return DateTime.Today.AddDays(1) - DateTime.Now;
    }
}
