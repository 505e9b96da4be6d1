#!/bin/sh
# Stand-in for the LeetSauce level editor, another program that this project does not hold.
# run.sh puts it on PATH under the name that Game1's stickman button starts; it says what it is
# and exits.
echo "LeetSauce v1.0 stand-in: the LeetSauce level editor is another program, not part of THEREALDEAL."
