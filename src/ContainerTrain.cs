/*
 * Animates a train of container carriages moving along X. Arrive builds three carriages behind the
 * tail and moves the train to the end position. Next adds one carriage and moves the train by one
 * carriage length. Each move ends by opening the carriage at the running index, then calling the
 * given callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ContainerTrain : MonoBehaviour {

    public float moveSpeed;
    public float containerLength;

    public Transform train;
    public Transform tail;
    public Transform endPos;
    public GameObject carragePref;

    List<CarrigeContainer> containerList;
    int containerIndex;

    public void Init() {
        containerList = new List<CarrigeContainer>();
        containerIndex = 0;

        // Three carriages are built up front; Next adds one more for each further opening.
        for (int i = 0; i < 3; i++) {
            CreateContainer(i);
        }
    }

    void CreateContainer(int ind) {
        Vector3 diffVec = new Vector3(containerLength, 0, 0);
        // Carriage ind is placed ind lengths behind the tail: with length 4, the third sits at
        // tail.x - 8. It is parented to the train so it moves with it.
        var go = GameObject.Instantiate(carragePref, tail.position - diffVec * ind, Quaternion.Euler(0, 90, 0), train);
        containerList.Add(go.GetComponent<CarrigeContainer>());
    }

    /// <summary>
    /// Placement of the carriage that the next finished move will open.
    /// </summary>
    public Transform GetNextContainerPlacement() {
        return containerList[containerIndex].GetPlacement();
    }

    public void Arrive(Action onArival) {
        // Rebuilds the carriage list each arrival; Init puts the index back to its first carriage.
        Init();

        // Measures distance along X only, and Move always travels in +X, so the end position is
        // expected to lie ahead of the train.
        float dx = Mathf.Abs(endPos.position.x - train.position.x);
        StartCoroutine(Move(dx, onArival));
    }

    public void Next(Action onArival) {
        // The new carriage goes at the back, at an index equal to the count before it is added.
        CreateContainer(containerList.Count);

        StartCoroutine(Move(containerLength, onArival));
    }

    IEnumerator Move(float moveDistance, Action onEndMove) {
        // This local endPos hides the field and is the target for this move only.
        Vector3 endPos = train.position + new Vector3(moveDistance, 0, 0);

        Vector3 curPos = train.position;
        // Steps moveSpeed * deltaTime per frame, always yielding at least once, then snaps to the
        // target to remove any overshoot.
        while (curPos.x <= endPos.x) {
            float delta = moveSpeed * Time.deltaTime;
            curPos += new Vector3(delta, 0, 0);
            train.position = curPos;
            yield return null;
        }

        train.position = endPos;
        // Opens the carriage in front and advances the index, so the next move opens the following
        // carriage.
        containerList[containerIndex++].Open();

        onEndMove();
    }
}
