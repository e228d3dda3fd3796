/*
 * Bounded first-in-first-out buffer of pointer positions that can report an overall swipe
 * direction. Enqueue appends a position and drops the oldest ones beyond the limit. Direction
 * compares only the oldest and newest stored points through VectorToDirection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Jalrebex.Input
{
    public class InputQueue : IEnumerable
    {
        /// <summary>
        /// Limit used by the parameterless constructor.
        /// </summary>
        private static readonly int defaultQueueLimit = 20;
        private Queue<Vector2> queue;
        private int size = 0;

        public InputQueue() : this(defaultQueueLimit)
        {
        }

        public InputQueue(int size)
        {
            // With a limit of 0 or less, each enqueued point is removed at once and the queue
            // stays empty.
            this.size = size;
            this.queue = new Queue<Vector2>();
        }

        public Direction Direction()
        {
            // First and Last throw on an empty queue, so at least one point must be enqueued
            // before calling Direction.
            var first = queue.First();
            var last = queue.Last();
            var vectorToDirection = new VectorToDirection(first, last);

            return vectorToDirection.ToDirection();
        }

        public void Enqueue(Vector2 vector)
        {
            queue.Enqueue(vector);

            // With a limit of 3, enqueuing a, b, c, d leaves b, c, d.
            while (size < queue.Count)
            {
                queue.Dequeue();
            }
        }

        public Vector2 Dequeue()
        {
            // Throws on an empty queue.
            var vector = queue.Dequeue();
            return vector;
        }

        public void Clear()
        {
            queue.Clear();
        }

        public IEnumerator<Vector2> GetEnumerator()
        {
            foreach (var vector in queue)
            {
                yield return vector;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
