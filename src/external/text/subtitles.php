{"files": []}
