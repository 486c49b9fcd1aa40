#!/bin/sh
# Stand-in for the installation's exposed.bat, which plays the video.
echo "exposed.bat stand-in: playing AL.AVI"
sleep 3
