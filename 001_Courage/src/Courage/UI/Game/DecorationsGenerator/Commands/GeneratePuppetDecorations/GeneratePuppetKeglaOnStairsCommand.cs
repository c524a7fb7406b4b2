/*
 * Spawns Kegla sprites on the stairs just in front of the Handrails z, in one of two poses. The
 * pose is picked at random after each spawn. Unlike the other commands here, it neither registers
 * with the parallax controller nor overrides DestroyObj, so removal is left to the base class.
 */
using Courage.Enums.Game.WorldDecorations;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.Utils;
using UnityEngine;
using Courage.UI.Components;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GeneratePuppetDecorations {
    public class GeneratePuppetKeglaOnStairsCommand : GameGenerateDecorativeCSpriteObjectsCommand {
        private EObjType _generateObjType;

        protected override CSprite InstantiateNewObj() {
            var decorationCSprite = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.Kegla);

            switch (_generateObjType) {
                case EObjType.T1:
                    // T1 uses a fixed tilt of about -135 degrees and flips vertically half the
                    // time.
                    decorationCSprite.transform.localEulerAngles = new Vector3(0, 0, -134.702f);
                    decorationCSprite.SpriteRenderer.flipY = Random.Range(0, 2) == 0;
                    break;
                default:
                    // Any other type stands nearly upright, tilted -5 to 18 degrees, and flips
                    // horizontally half the time.
                    decorationCSprite.transform.localEulerAngles = new Vector3(0, 0, Random.Range(-5f, 18f));
                    decorationCSprite.SpriteRenderer.flipX = Random.Range(0, 2) == 0;
                    break;
            }
            decorationCSprite.transform.SetPosZ(View.Depths2DContainer.Handrails.position.z - 0.01f);

            return decorationCSprite;
        }

        protected override float NextObjXOffset => Random.Range(0.05f, 1f);
        /// <summary>
        /// Percentage-based Y placement is off, so the base class reads the 0.13 bounds in its
        /// other mode.
        /// </summary>
        protected override bool SpawnYPosByPercentagedDistance => false;
        protected override float TopPointOfSpawningRange => 0.13f;
        protected override float BotPointOfSpawningRange => 0.13f;

        protected override void OnObjectSpawned(CSprite obj) {
            base.OnObjectSpawned(obj);

            _generateObjType = EnumUtils.Random<EObjType>();
        }

        public enum EObjType {
            T1 = 0,
            T2 = 1
        }
    }
}
