Ending 04
end()
