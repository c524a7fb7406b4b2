/*
 * Exercises library helpers one group per test: cloning, field copying and an XML round trip; time
 * and date formatting with a swap reached by reflection; mesh neighbours and smoothing; and a
 * camera's world rectangle with overlap checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SyroLio.Data.Serialization;
using SyroLio.Extentions;
using SyroLio.UI.Formatters;
using SyroLio.Utils;
using UnityEngine;
using Xunit;

namespace Courage.Tests.Parts
{
    [Serializable]
    public class Save
    {
        public string Name;
        public List<int> Steps = new List<int>();
        public SerializableList<string> Worlds = new SerializableList<string>();
    }

    public class UtilitiesTests : PartsTest
    {
        [Fact]
        public void Clones_and_serialized_lists_round_trip()
        {
            var save = new Save { Name = "Girl", Steps = { 3, 5 }, Worlds = { "Granny", "Fish" } };
            var copy = CloneUtils.Clone(save);
            Assert.NotSame(save.Steps, copy.Steps);
            Assert.Equal("Girl", copy.Name);
            Assert.Equal(new[] { 3, 5 }, copy.Steps);
            Assert.Equal(new[] { "Granny", "Fish" }, copy.Worlds);

            var target = new Save();
            CloneUtils.ApplyAvailableFields(target, save);
            // ApplyAvailableFields copies field references, so target ends up sharing the very
            // same Worlds list.
            Assert.Same(save.Worlds, target.Worlds);

            var policy = new XmlSerializationPolicy();
            var stream = new MemoryStream();
            policy.Store(save.Worlds, stream);
            stream.Position = 0;
            Assert.Equal(new[] { "Granny", "Fish" }, policy.Restore<SerializableList<string>>(stream));
        }

        [Fact]
        public void Time_formats_weeks_and_swaps()
        {
            // A day part appears only when there are days, singular for one; hours, minutes and
            // seconds are written as two digits.
            Assert.Equal("2 DAYS 03:04:05", TimeSpanFormatter.Format(new TimeSpan(2, 3, 4, 5)));
            Assert.Equal("1 DAY 00:00:09", TimeSpanFormatter.Format(new TimeSpan(1, 0, 0, 9)));
            Assert.Equal("23:59:00", TimeSpanFormatter.Format(new TimeSpan(0, 23, 59, 0)));
            // Counts calendar months only: 12 for the year plus 1 from January to February gives
            // 13, though the dates are barely over a year apart.
            Assert.Equal(13, new DateTime(2020, 1, 31).MonthDifference(new DateTime(2021, 2, 1)));

            var sunday = new DateTime(2024, 3, 17, 15, 0, 0);
            // From a Sunday afternoon with Monday as week start, the week begins at the previous
            // Monday's midnight and ends at the next Monday's midnight.
            Assert.Equal(new DateTime(2024, 3, 11), sunday.StartOfWeek(DayOfWeek.Monday));
            Assert.Equal(new DateTime(2024, 3, 18), sunday.EndOfWeek(DayOfWeek.Monday));

            // Found by name and closed over int; Invoke writes by-ref results back into the
            // argument array, so pair shows the swap.
            var swap = typeof(CloneUtils).Assembly.GetType("SyroLio.Utils.SwapElements`1").MakeGenericType(typeof(int)).GetMethod("Swap");
            var pair = new object[] { 1, 2 };
            swap.Invoke(null, pair);
            Assert.Equal(new object[] { 2, 1 }, pair);
            Assert.Equal(new[] { 3, 2, 1 }, new[] { 1, 2, 3 }.Reverse<int>());
        }

        [Fact]
        public void Mesh_smoothing_flattens_a_peak_and_hc_pulls_it_back()
        {
            // A square pyramid: apex 0 at z 1 over four base corners, with four triangles fanned
            // around the apex.
            var vertices = new[] { new Vector3(0, 0, 1), new Vector3(-1, -1, 0), new Vector3(1, -1, 0), new Vector3(1, 1, 0), new Vector3(-1, 1, 0) };
            var triangles = new[] { 0, 1, 2, 0, 2, 3, 0, 3, 4, 0, 4, 1 };
            Assert.Equal(4, MeshUtils.findAdjacentNeighbors(vertices, triangles, vertices[0]).Count);
            Assert.Equal(new[] { 0, 2, 4 }, MeshUtils.findAdjacentNeighborIndexes(vertices, triangles, vertices[1]));

            var laplacian = SmoothFilter.laplacianFilter(vertices, triangles);
            // Each vertex moves to its neighbours' average: the four corners average to the
            // origin, and vertex 1's neighbours (0,0,1), (1,-1,0), (-1,1,0) give (0,0,1/3).
            Assert.Equal(Vector3.zero, laplacian[0]);
            Assert.Equal(new Vector3(0, 0, 1f / 3), laplacian[1]);
            Assert.Equal(1f / 3, SmoothFilter.hcFilter(vertices, vertices, triangles, 0f, 0.5f)[0].z, 4);
            // With alpha 0 each vertex is pulled back toward the previous pass: given the laplacian, nothing moves.
            Assert.Equal(0f, SmoothFilter.hcFilter(vertices, laplacian, triangles, 0f, 0.5f)[0].z, 4);
        }

        [Fact]
        public void Camera_rect_in_world_and_overlap_tests()
        {
            var camera = new GameObject("Camera").AddComponent<Camera>();
            camera.transform.position = new Vector3(2, 1, -10);
            camera.aspect = 1.6f;
            var world = camera.GetWorldCameraRect();
            // Height 10 at aspect 1.6 gives width 16; centred on (2,1) it spans x -6 to 10 and y
            // -4 to 6.
            Assert.Equal(new Rect(-6, -4, 16, 10), world);

            // A partial overlap counts: x 9 to 12 meets the right edge at 10, while a rect from x
            // 11, or one from y -8 to -5, lies outside.
            Assert.True(CameraUtils.IsRectInCameraScope(new Rect(9, 5, 3, 3), camera));
            Assert.False(CameraUtils.IsRectInCameraScope(new Rect(11, 0, 2, 2), camera));
            Assert.False(CameraUtils.IsRectInCameraScope(new Rect(0, -8, 2, 3), world));
            Assert.True(CameraUtils.IsRectInHorizontalScopeOfOtherRect(new Rect(-20, 0, 40, 1), world));
        }
    }
}
