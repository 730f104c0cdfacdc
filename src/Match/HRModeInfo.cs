using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// Per-run state for home-run derby play: best point, shields, buff items, special balls and
	/// the burning gauge.
	/// </summary>
	public class HRModeInfo
	{
		public HRModeInfo()
		{
			this.buffs = new List<HomerunBuffItemData>();
			this.tweenValue = new Unit.TweenValue ();
			this.specialBalls = new List<int> ();
        }

        public int bestPoint
        {
            get;
            private set;
        }

        public int shieldCount
        {
            get;
            private set;
        }

		// 현재 선발대의 아이템
		public List<HomerunBuffItemData> buffs { get; private set; }

		/* 스페셜 데이터 */
		// 스페셜 그룹
		public int specialGroupID { get; private set; }
		// 스페셜 볼
		public List<int> specialBalls { get; private set; }

		/* 버팅 게이지 * 현재 가속중 ? */
		public bool isBurning { get; private set; }
		// 버닝 시간
		public float burningTime { get; private set; }
		// 현재 버닝량
		public float currBurning { get; private set; }
		// 버닝 변화량
		public float deltaBurning { get; private set; }
		// 이전 버닝량
		private float prevBurning { get; set; }
		// 버닝 트윈
		private Unit.TweenValue tweenValue { get; set; }
		// 버닝 시작
		public Action onBurningStart { get; set; }
			
		/************************************************************
		 * 갱신
		 ***********************************************************/
		public void Reset(int bestPoint, int shieldCount, int specialGroupID)
		{
            this.bestPoint = bestPoint;
            this.shieldCount = shieldCount;
			this.specialGroupID = specialGroupID;
			// 버닝 게이지 리셋
			ResetBurning();
		}
		
		public void UpdateBurning()
		{
			tweenValue.Update ();

			// 버닝 공식 : 시간이 다 지나면 버닝 종료 후 게이지가 다 회복되면 버닝 시작
			if (isBurning) {
				// Dividing by timeScale counts burning time in real seconds, so slow motion does
				// not stretch it; a timeScale of 0 would give an infinite or undefined step.
				if (Time.timeScale > 0.0f) burningTime -= Time.deltaTime / Time.timeScale;
				if (burningTime < 0.0f) {
					isBurning = false;
					tweenValue.Stop ();
					ResetBurning ();
				}
			}
		}

		/// <summary>
		/// The gauge is held on a 0 to 1 scale and reaching 1.0 starts burning; only a rise is
		/// animated, over 0.5 seconds, while a fall jumps straight to the new value.
		/// </summary>
		public void SetBurning(float burning)
		{
			// 가속 중에는 게이지 증가에 의한 가속을 하지 않는다.
			if (isBurning) return;

			prevBurning = currBurning;
			currBurning = burning;
			if (prevBurning < currBurning) {
				tweenValue.onPlaying = OnChanging;
				tweenValue.onFinish = OnChecking;
				tweenValue.Play(prevBurning, currBurning, 0.5f);
			}
			isBurning = (1.0f <= currBurning) ? true : false;
			// The burning length is read from the table each time burning begins.
			if (isBurning) burningTime = HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_BurningTime);
		}

		public void AddBurning(float burning)
		{
			SetBurning (currBurning + burning);
		}
		
		public void DecShieldCount()
		{
			shieldCount--;
		}

		// 버닝 리셋
		private void ResetBurning()
		{
			tweenValue.Reset ();
			tweenValue.onPlaying = OnChanging;
			isBurning = false;
			currBurning = 0.0f;
			deltaBurning = 0.0f;
			prevBurning = 0.0f;
		}
		// 버닝 게이지 변화량
		private void OnChanging(float delta)
		{
			deltaBurning = delta;
		}
		// 버닝 상태 체크
		private void OnChecking(float delta)
		{
			OnChanging (delta);
			// 버닝 상태 체크
			if (isBurning && 1.0f <= delta) {
				tweenValue.onPlaying = OnChanging;
				tweenValue.onFinish = null;
				tweenValue.Play(1.0f, 0.0f, burningTime);
				if (onBurningStart != null) onBurningStart();
			}
		}

		/************************************************************
		 * 특수 볼
		 ***********************************************************/
		public void AddSpecialBall(int ballID)
		{
			specialBalls.Add (ballID);
		}
		/************************************************************
		 * 특성
		 ***********************************************************/
		// 파워 특성을 반영한다.
		public void AdjustPowerBuff(Player player)
		{
			if (player == null) return;

			for (int i=0; i<buffs.Count; i++) {
				// B_POWER_RADIUS
				if (buffs [i].buffID == 0) {
					player.playerBase.buffStatus.Add (PlayerAddStat.B_Power, buffs [i].buffEffect);
					break;
				}
			}
		}
	}
}
