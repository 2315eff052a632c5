using UnityEngine;

// generation methods
public enum e2dGeneratorCurveMethod { PERLIN, MIDPOINT, VORONOI, WALK, PEAKS, NUM_METHODS }

// voronoi types
public enum e2dVoronoiPeakType { LINEAR, SINE, QUADRATIC }
