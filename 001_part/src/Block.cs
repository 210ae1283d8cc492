/*
 * Controls one gem on the match-three grid: its look, selection, movement toward a target cell and
 * removal. ChangeState records the requested BlockState and applies it from a coroutine after a
 * delay, while Update runs per-state update work and handles mouse release. Moving blocks count
 * themselves in the static iBlocksMoving, and when the last one lands
 * MATCHTHREE.M3.BlocksDoneMoving is called. Blocks react to E's fall, destroy and remove events,
 * and blocks marked as part of a chain clear their slot in MATCHTHREE.M3.goBlocks before they are
 * destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Block : MonoBehaviour
{
    /// <summary>
    /// Shared by all blocks: Move adds one and MovingCheck subtracts one.
    /// </summary>
    public static int iBlocksMoving;
    public BlockState BS_Current;
    public BlockState BS_Wait;
    public BlockContols BC;
    public GameObject goBlock;
    public GameObject goTexture;
    public GameObject goTextureAdd;
    public ParticleSystem psMatch;
    public ParticleSystem psPowerUp;
    public GameObject goDieParticles;
    public GameObject goRareSparkle;
    public GameObject goWholeLine;
    public TextMesh tmGemNum;
    public TextMesh tmMoveBlockNum;
    public Vector3 v3MoveBlockInitialPos;
    public Vector3 v3MoveToBlockPos;
    public Vector3 v3GridPosition;
    public Vector2 v2GridPos;
    public int iGemNumber;
    public int iArrayNumber;
    public int iColumnNumber;
    public bool bMoving;
    public bool bFirstSelected;
    public bool bSelected;
    public float fDistanceToMove;
    private Color cInitialColor;
    public float fMoveTimer;
    public float fExponent;
    public bool bChain;
    public Transform _transform;
    private Vector3 v3InitialScale;
    public float ID;
    public bool bPowerUp;
    public int iHintBlockRoot;

    /// <summary>
    /// Example: three blocks start moving, so the count is 3; the third to land brings it to 0 and
    /// BlocksDoneMoving runs once. A further call from 0 gives -1, which skips the callback and is
    /// reset to 0.
    /// </summary>
    public static void MovingCheck()
    {
        Block.iBlocksMoving--;
        if (Block.iBlocksMoving == 0)
        {
            MATCHTHREE.M3.BlocksDoneMoving();
        }
        if (Block.iBlocksMoving <= 0)
        {
            Block.iBlocksMoving = 0;
        }
    }

    private void Start()
    {
        this._transform = GetComponent<Transform>();
        // Initial scale and colour are cached so NotSelected can restore them after Selected and
        // Move change them.
        this.v3InitialScale = this.goBlock.transform.localScale;
        this.cInitialColor = this.goBlock.renderer.material.color;
        // Power-ups keep the gem number set before Start and show it with a + suffix; other blocks
        // pick a random gem.
        if (!this.bPowerUp)
        {
            RandomGem();
        }
        if (this.bPowerUp)
        {
            this.tmGemNum.text = string.Empty + this.iGemNumber + "+";
        }
        this.goTexture.transform.parent.GetComponent<Animation>().Play("GemCreated");
        // Applies the state the block already holds, so its first setup goes through the same
        // delayed path as later changes.
        ChangeState(this.BS_Current, 0f);
    }

    public void NumberDebug(int gemnum)
    {
        this.iGemNumber = gemnum;
        this.tmGemNum.text = string.Empty + gemnum;
    }

    private void OnEnable()
    {
        E.OnFallEvent += FallEvent;
        E.OnDestroyBlocksEvent += DestroyBlockEvent;
        // Remove events destroy every enabled block, whereas destroy events remove only blocks
        // marked by PartOfAChain.
        E.OnRemoveBlocksEvent += Destroy;
    }

    private void OnDisable()
    {
        E.OnFallEvent -= FallEvent;
        E.OnDestroyBlocksEvent -= DestroyBlockEvent;
        E.OnRemoveBlocksEvent -= Destroy;
    }

    public void ChangeState(BlockState bs, float waittime)
    {
        // A move is ended at once, so iBlocksMoving drops in the same frame the block lands; the
        // coroutine below then applies NotSelected a second time.
        if (bs == BlockState.NotSelected && this.bMoving)
        {
            this.bMoving = false;
            MovingCheck();
            this.BS_Current = BlockState.NotSelected;
            NotSelected();
        }
        // BS_Wait is read only when the coroutine resumes, so a later ChangeState before then
        // replaces the pending state for every waiting coroutine.
        this.BS_Wait = bs;
        StartCoroutine("WaitChangeState", waittime);
    }

    private IEnumerator WaitChangeState(float waittime)
    {
        // Even a wait of 0 yields, so the new state starts no earlier than the next frame and
        // BS_Current keeps its old value until then.
        yield return new WaitForSeconds(waittime);
        this.BS_Current = this.BS_Wait;
        switch (this.BS_Current)
        {
            case BlockState.NotSelected:
                NotSelected();
                break;
            case BlockState.Selected:
                Selected();
                break;
            case BlockState.Move:
                Move();
                break;
            case BlockState.Destroy:
                Destroy();
                break;
        }
    }

    private void Update()
    {
        switch (this.BS_Current)
        {
            case BlockState.NotSelected:
                NotSelectedUpdate();
                break;
            case BlockState.Selected:
                SelectedUpdate();
                break;
            case BlockState.Move:
                MoveUpdate();
                break;
        }
        // On mouse release an idle block accepts input again, and a block dragged while
        // BC.bMouseDown is set snaps back to its grid position.
        if (Input.GetMouseButtonUp(0))
        {
            if (this.BS_Current == BlockState.NotSelected)
            {
                GetComponent<Button3D>().bInput = true;
            }
            if (this.BC.bMouseDown)
            {
                this._transform.position = this.v3GridPosition;
                this.BC.bMouseDown = false;
            }
        }
    }

    public void NotSelected()
    {
        this.bFirstSelected = false;
        this.goBlock.renderer.material.color = this.cInitialColor;
        this.goBlock.transform.localScale = this.v3InitialScale;
        // Time and speed of 0 freeze the selection and hint animations on their first frame.
        this.goTexture.transform.parent.GetComponent<Animation>()["GemSelected"].time = 0.0f;
        this.goTexture.transform.parent.GetComponent<Animation>()["GemSelected"].speed = 0.0f;
        this.goTexture.transform.parent.GetComponent<Animation>()["GemHint"].time = 0.0f;
        this.goTexture.transform.parent.GetComponent<Animation>()["GemHint"].speed = 0.0f;
        // Returns the collider to the centre that Selected moved to z 1.
        GetComponent<BoxCollider>().center = new Vector3(0f, 0f, 0f);
        // While the mouse is still held, input stays off and the block is put back on its grid
        // position instead.
        if (!this.BC.bMouseDown)
        {
            GetComponent<Button3D>().bInput = true;
        }
        if (this.BC.bMouseDown)
        {
            this._transform.position = this.v3GridPosition;
        }
    }

    public void NotSelectedUpdate()
    {
    }

    public void Selected()
    {
        this.goBlock.renderer.material.color = Color.red;
        // The z scale shrinks by 0.5 here; NotSelected restores the cached scale rather than
        // adding it back, so repeated selection does not accumulate.
        this.goBlock.transform.localScale -= new Vector3(0f, 0f, 0.5f);
        GetComponent<BoxCollider>().center = new Vector3(0f, 0f, 1f);
        this.goTexture.transform.parent.GetComponent<Animation>().Play("GemSelected");
        this.goTexture.transform.parent.GetComponent<Animation>()["GemSelected"].speed = 1f;
    }

    public void SelectedUpdate()
    {
    }

    public void FallEvent()
    {
        this.v3MoveBlockInitialPos = base.transform.position;
        // The target is the cell object at iArrayNumber in MATCHTHREE.M3.goPlayGrid, and the
        // distance to it scales the speed in MoveUpdate.
        this.v3MoveToBlockPos = MATCHTHREE.M3.goPlayGrid[this.iArrayNumber].transform.position;
        this.fDistanceToMove = Vector3.Distance(this.v3MoveBlockInitialPos, this.v3MoveToBlockPos);
        ChangeState(BlockState.Move, 0f);
    }

    public void MoveStart(Vector3 v3pos)
    {
        this.v3MoveBlockInitialPos = base.transform.position;
        this.v3MoveToBlockPos = v3pos;
        this.fDistanceToMove = Vector3.Distance(this.v3MoveBlockInitialPos, this.v3MoveToBlockPos);
        ChangeState(BlockState.Move, 0f);
    }

    public void Move()
    {
        // Counted once per move; the matching decrement happens in ChangeState when NotSelected
        // ends the move.
        Block.iBlocksMoving++;
        this.goBlock.renderer.material.color = this.cInitialColor;
        GetComponent<Button3D>().bInput = false;
        this.bMoving = true;
    }

    public void MoveUpdate()
    {
        if (this.bMoving)
        {
            // fExponent grows each frame and is added in full to fMoveTimer, so the block speeds
            // up. Example with distance 2 and frame time 0.02: the first frame adds 0.04 + 0.01 =
            // 0.05 and the second adds 0.04 + 0.02 = 0.06, giving 0.11. A distance of 0 makes both
            // terms infinite, so the block lands on its first frame.
            this.fExponent += Time.deltaTime / this.fDistanceToMove;
            this.fMoveTimer += Time.deltaTime * 4f / this.fDistanceToMove + this.fExponent;
            this._transform.position = Vector3.Lerp(this.v3MoveBlockInitialPos, this.v3MoveToBlockPos, this.fMoveTimer);
            if (this.fMoveTimer >= 1f)
            {
                // Landing snaps to the exact target, makes it the position a drag release returns
                // to, and clears both accumulators for the next move.
                this._transform.position = this.v3MoveToBlockPos;
                this.v3GridPosition = this.v3MoveToBlockPos;
                this.fExponent = 0f;
                this.fMoveTimer = 0f;
                ChangeState(BlockState.NotSelected, 0f);
            }
        }
    }

    public void DestroyBlockEvent()
    {
        // Only blocks marked by PartOfAChain react; the flag is cleared and the grid slot emptied
        // so MATCHTHREE no longer holds this block.
        if (this.bChain)
        {
            this.bChain = false;
            MATCHTHREE.M3.goBlocks[this.iArrayNumber] = null;
            UnityEngine.Object.Instantiate(this.goDieParticles, this._transform.position, this.goDieParticles.transform.rotation);
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    public void Destroy()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    private void RandomGem()
    {
        this.iGemNumber = RandomMetals.RM.GetMetalType();
        // Gem numbers 5 and above get the rare sparkle; the integer Random.Range excludes 4, so
        // the sparkle starts 0 to 3 seconds in and rare gems sparkle out of step.
        if (this.iGemNumber >= 5)
        {
            this.goRareSparkle.SetActive(true);
            this.goRareSparkle.GetComponent<Animation>()["RareSparkle"].time = UnityEngine.Random.Range(0, 4);
            this.goRareSparkle.GetComponent<Animation>().Play("RareSparkle");
        }
        this.goTexture.renderer.enabled = true;
        // iGemNumber indexes RULES_MATCHTHREE.RM3.txGems directly, so the metal type has to be a
        // valid index there.
        this.goTexture.renderer.material.mainTexture = RULES_MATCHTHREE.RM3.txGems[this.iGemNumber];
        this.goTexture.transform.localScale = new Vector3(0.36f, 0.36f, 0.36f);
        this.goTextureAdd.renderer.material.mainTexture = RULES_MATCHTHREE.RM3.txGems[this.iGemNumber];
    }

    public void PowerUp(int gemnum)
    {
        this.bPowerUp = true;
        this.iGemNumber = gemnum;
        this.goTexture.renderer.enabled = true;
        this.goTexture.renderer.material.mainTexture = RULES_MATCHTHREE.RM3.txGems[this.iGemNumber];
        this.goTextureAdd.renderer.material.mainTexture = RULES_MATCHTHREE.RM3.txGems[this.iGemNumber];
        // The negative x mirrors the texture, and 0.45 draws it larger than the 0.36 of a normal
        // gem.
        this.goTexture.transform.localScale = new Vector3(-0.45f, 0.45f, 0.45f);
        this.psPowerUp.Play();
    }

    public void PartOfAChain(bool bWholeLine)
    {
        // Marks the block for the next destroy event. A whole-line match hides the additive
        // texture and spawns the line effect at z 3 under this block's x and y.
        this.bChain = true;
        this.psMatch.Play();
        this.goTexture.transform.parent.GetComponent<Animation>().Play("GemMatch");
        if (!bWholeLine)
        {
            this.goTextureAdd.SetActive(true);
        }
        if (bWholeLine)
        {
            this.goTextureAdd.SetActive(false);
            UnityEngine.Object.Instantiate(this.goWholeLine, new Vector3(base.transform.position.x, base.transform.position.y, 3f), this.goWholeLine.transform.rotation);
        }
    }

    public void HintBlock(int i)
    {
        // Stores the index passed in and starts the hint animation, which NotSelected later
        // freezes on its first frame.
        this.iHintBlockRoot = i;
        this.goTexture.transform.parent.GetComponent<Animation>().Play("GemHint");
        this.goTexture.transform.parent.GetComponent<Animation>()["GemHint"].speed = 1f;
    }

    public void SetArrayNumber(int i)
    {
        this.iArrayNumber = i;
        // Integer division gives the row, and the remainder gives the column. Example with 8
        // columns and i = 19: row 2, column 3. v2GridPos holds the row in x and the column in y.
        int iRow = Mathf.Abs(i / MATCHTHREE.M3.iColumns);
        int iColumn = i - iRow * MATCHTHREE.M3.iColumns;
        this.v2GridPos = new Vector2(iRow, iColumn);
    }
}
